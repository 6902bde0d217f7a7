using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKyocera
{
    /// <summary>
    /// Kyocera create view model
    /// </summary>
    public class CreateViewModel : RALNOTEC.Web.ViewModels.EmbeddedDevice.CreateViewModel
    {
        /// <summary>
        /// New device Id
        /// </summary>
        public int NewDeviceId { get; set; }
        /// <summary>
        /// Gets or sets the MFP ip or host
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
