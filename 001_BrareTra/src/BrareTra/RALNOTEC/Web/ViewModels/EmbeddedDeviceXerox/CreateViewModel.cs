namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceXerox
{
    using System.ComponentModel.DataAnnotations;
    using WebResources.EmbeddedDevice;

    using Xerox = BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Xerox;

    /// <summary>
    /// Adds the Xerox-specific fields to the shared device creation model; each field is required,
    /// so the form fails validation when any is left empty.
    /// </summary>
    public class CreateViewModel : EmbeddedDevice.CreateViewModel
    {
        [Required(
          ErrorMessageResourceType = typeof(Register), ErrorMessageResourceName = "MFPIPOrHostRequired")]
        public string MFPIPOrHost { get; set; }

        [Required(
          ErrorMessageResourceType = typeof(Register), ErrorMessageResourceName = "MFPAdminPasswordRequired")]
        public string MFPAdminPassword { get; set; }

        /// <summary>
        /// Its error message comes from the Xerox resources, while the other two use the shared
        /// embedded-device resources.
        /// </summary>
        [Required(
          ErrorMessageResourceType = typeof(Xerox.Register), ErrorMessageResourceName = "XeroxServerIPOrHostRequired")]
        public string XeroxServerIPOrHost { get; set; }
    }
}
