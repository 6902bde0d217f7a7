using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKyocera
{
    /// <summary>
    /// Kyocera edit custom configuration view model
    /// </summary>
    public class EditCustomViewModel
    {
        /// <summary>
        /// Device Id
        /// </summary>
        public int DeviceId { get; set; }
        /// <summary>
        /// MFP Host or IP
        /// </summary>
        public string MFPHostOrIP { get; set; }
        /// <summary>
        /// ClientServicesUrl
        /// </summary>
        public string ClientServicesUrl { get; set; }
        /// <summary>
        /// Log Host Or IP
        /// </summary>
        public string LogHostOrIP { get; set; }
        /// <summary>
        /// Log Port
        /// </summary>
        public string LogPort { get; set; }
        /// <summary>
        /// LogLevel
        /// </summary>
        public KyoceraLogLevel LogLevel { get; set; }
    }
}
