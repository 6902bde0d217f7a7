namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceXerox
{
    using System.ComponentModel.DataAnnotations;
    using WebResources.EmbeddedDevice;

    using Xerox = BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Xerox;

    /// <summary>
    /// Same three required fields as the Xerox creation model, tied to an existing device by
    /// DeviceId.
    /// </summary>
    public class RegisterViewModel
    {
        public int DeviceId { get; set; }

        [Required(
            ErrorMessageResourceType = typeof(Register), ErrorMessageResourceName = "MFPIPOrHostRequired")]
        public string MFPIPOrHost { get; set; }

        [Required(
          ErrorMessageResourceType = typeof(Register), ErrorMessageResourceName = "MFPAdminPasswordRequired")]
        public string MFPAdminPassword { get; set; }

        [Required(
          ErrorMessageResourceType = typeof(Xerox.Register), ErrorMessageResourceName = "XeroxServerIPOrHostRequired")]
        public string XeroxServerIPOrHost { get; set; }

        /// <summary>
        /// Sent with the form, but the required attributes still apply when it is set.
        /// </summary>
        public bool Unregistering { get; set; }
    }
}
