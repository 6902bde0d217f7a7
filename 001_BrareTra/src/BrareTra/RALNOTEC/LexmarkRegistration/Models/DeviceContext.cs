namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    /// <summary>
    /// Passed to the esf to login
    /// </summary>
    public class DeviceContext
    {
        /// <summary>
        /// Username of the login from the device
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Password of the login from the device
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Session Cookie information of the login from the device (returned from device)
        /// </summary>
        public SessionCookie SessionCookie { get; set; }
    }
}
