using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM
{
    /// <summary>
    /// IUM create view model
    /// </summary>
    public class CreateViewModel : RALNOTEC.Web.ViewModels.EmbeddedDevice.CreateViewModel
    {
        /// <summary>
        /// MFP address
        /// </summary>
        [Required(ErrorMessageResourceName =
            nameof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Register.MFPIPOrHostRequired),
            ErrorMessageResourceType =
            typeof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Register))]
        public string MFPIPOrHost { get; set; }
        /// <summary>
        /// MFP Admin Password
        /// </summary>
        [Required(ErrorMessageResourceName =
            nameof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Register.MFPAdminPasswordRequired),
            ErrorMessageResourceType =
            typeof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Register))]
        public string MFPAdminPassword { get; set; }
        /// <summary>
        /// Konica Server IP or Host
        /// </summary>
        [Required(ErrorMessageResourceName =
            nameof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Konica.Register.KonicaServerIPOrHostRequired),
            ErrorMessageResourceType =
            typeof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Konica.Register))]
        public string KonicaServerIPOrHost { get; set; }
        /// <summary>
        /// Authentication warning
        /// </summary>
        public bool AuthWarning { get; set; } = true;
    }
}
