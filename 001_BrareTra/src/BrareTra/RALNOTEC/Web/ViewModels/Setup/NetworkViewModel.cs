namespace BrareTra.RALNOTEC.Web.ViewModels.Setup
{
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    ///     Network Detail View Model.
    /// </summary>
    public class NetworkViewModel
    {
        /// <summary>
        /// Gets or sets Network Type.
        /// </summary>
        public PANetworkType NetworkType { get; set; } = PANetworkType.Unknown;
    }
}
