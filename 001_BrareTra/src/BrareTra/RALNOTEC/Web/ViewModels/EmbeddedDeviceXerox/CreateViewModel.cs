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

        // the device as the screen reaches it itself (EmbeddedDeviceXerox.CreateAsync): its address, the
        // administrator sign-in (AdministratorPassword9: the password of at most 20 characters some
        // devices take), what it is, the token the app holds on it, and the page it was added from
        public string IPAddress { get; set; }
        public string AdministratorId { get; set; }
        public string AdministratorPassword { get; set; }
        public string AdministratorPassword9 { get; set; }
        public int DeviceTypeId { get; set; }
        public string DeviceModelName { get; set; }
        public string DeviceSerialNumber { get; set; }
        public string OAuthToken { get; set; }
        public DeviceOptionsMode Mode { get; set; }
        public int PrinterId { get; set; }
        public int OrganizationId { get; set; }
    }

    /// <summary>
    /// Whether the device is added to a new printer or an existing one's.
    /// </summary>
    public enum DeviceOptionsMode
    {
        Add,
        Edit
    }
}
