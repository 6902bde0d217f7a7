using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKyocera
{
    /// <summary>
    /// Kyocera configure view model
    /// </summary>
    public class ConfigureViewModel
    {
        /// <summary>
        /// Device Id
        /// </summary>
        public int DeviceId { get; set; }
        /// <summary>
        /// MFP IP or Host
        /// </summary>
        [Required(ErrorMessageResourceName =
            nameof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Register.MFPIPOrHostRequired),
            ErrorMessageResourceType =
            typeof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Register))]
        public string MFPIPOrHost { get; set; }
        /// <summary>
        /// Client services URL
        /// </summary>
        [Required(ErrorMessageResourceName =
            nameof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Kyocera.Configure.ClientServicesUrlRequired),
            ErrorMessageResourceType =
            typeof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Kyocera.Configure))]
        public string ClientServicesUrl { get; set; }
    }
}
