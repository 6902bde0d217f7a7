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

        // the stored device (Id) as the screen reaches it itself (RegisterAsync, UnRegisterAsync): its
        // address, the administrator sign-in, the token the app holds on it and what it reports of itself
        public int Id { get; set; }
        public string IPAddress { get; set; }
        public string AdministratorId { get; set; }
        public string AdministratorPassword { get; set; }
        public string AdministratorPassword9 { get; set; }
        public string AccessToken { get; set; }
        public string SerialNumber { get; set; }
        public string DeviceModel { get; set; }
        public string DashboardDeviceModel { get; set; }
    }

    /// <summary>
    /// The device the register and unregister forms sign in on.
    /// </summary>
    public class LoginViewModel
    {
        public int DeviceID { get; set; }
    }
}
