namespace BrareTra.RALNOTEC.Web.ViewModels.Licensing
{
    public partial class LicensingViewModel
    {
        /// <summary>
        /// The licensed features by name.
        /// </summary>
        private string GetFeatureDisplay()
        {
            return Features.ToString();
        }
    }
}
