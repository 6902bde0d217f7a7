namespace BrareTra.RALNOTEC.CopyAuditModels.Resources
{
    /// <summary>
    /// Messages of the copy audit copier forms (the validation attributes of the CopyAudit
    /// CreateViewModel and EditViewModel).
    /// </summary>
    public class Copier
    {
        internal Copier() { }

        public static string ValidName { get { return "The copier name is required."; } }
        public static string ValidTerminal { get { return "The terminal is required."; } }
        public static string ValidGlobalTimeout { get { return "The inactivity timeout is 1 to 43200 seconds."; } }
    }

    /// <summary>
    /// Messages of the network copier audit terminal settings (NCASettingsViewModel).
    /// </summary>
    public class NCAActivity
    {
        internal NCAActivity() { }

        public static string ValidMACAddress { get { return "The MAC address is not valid."; } }
        public static string ValidIPAddress { get { return "The IP address is not valid."; } }
        public static string ValidCommTimeout { get { return "The communication timeout is 1 to 60 seconds."; } }
        public static string ValidInactivityTimeout { get { return "The inactivity timeout is 1 to 1800 seconds."; } }
    }
}
