namespace BrareTra.RALNOTEC.WebResources.EmbeddedDevice
{
    /// <summary>
    /// Messages of the maker devices' register forms (the validation attributes of their view models).
    /// </summary>
    public class Register
    {
        internal Register() { }

        public static string MFPIPOrHostRequired { get { return "The device's IP address or host name is required."; } }
        public static string MFPAdminPasswordRequired { get { return "The device's administrator password is required."; } }
        public static string MFPAdminLoginNameRequired { get { return "The device's administrator login name is required."; } }
        public static string TimeoutInvalidError { get { return "The inactivity timeout is 5 to 999 seconds."; } }
    }
}
