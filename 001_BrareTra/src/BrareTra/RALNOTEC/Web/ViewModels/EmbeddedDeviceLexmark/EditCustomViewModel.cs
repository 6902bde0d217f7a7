using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark
{
    /// <summary>
    /// Lexmark custom configuration view model
    /// </summary>
    public class EditCustomViewModel
    {
        /// <summary>
        /// Device id
        /// </summary>
        public int DeviceId { get; set; }
        /// <summary>
        /// MFP address
        /// </summary>
        public string MFPHostOrIP { get; set; }
        /// <summary>
        /// Client services url
        /// </summary>
        public string ClientServicesUrl { get; set; }
        /// <summary>
        /// Log level
        /// </summary>
        public LexmarkLogLevel LogLevel { get; set; }
        /// <summary>
        /// Unlock on disconnect
        /// </summary>
        public bool UnlockOnNetworkDisconnect { get; set; } = true;
        /// <summary>
        /// Is automatically registered
        /// </summary>
        public bool IsAutomaticallyRegistered { get; set; } = true;
    }
}
