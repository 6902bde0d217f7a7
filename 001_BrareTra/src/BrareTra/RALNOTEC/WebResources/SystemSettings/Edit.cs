/*
 * Provides the system settings form's validation messages as static properties with constant
 * English texts. They cover the e-mail address checks, the allowed number of decimal places, and
 * the task folders and log names that must be filled in.
 */
namespace BrareTra.RALNOTEC.WebResources.SystemSettings
{
    /// <summary>
    /// Messages of the system settings form (the validation attributes of SystemSettingsViewModel).
    /// </summary>
    public class Edit
    {
        internal Edit() { }

        public static string EmailAddressError { get { return "One of the notification e-mail addresses is not valid."; } }
        public static string EmailAddressSystemError { get { return "The system e-mail address is not valid."; } }
        /// <summary>
        /// The range of 2 to 4 is only text here; this class enforces nothing.
        /// </summary>
        public static string NumberDecimalPlacesError { get { return "The number of decimal places is 2 to 4."; } }
        public static string TaskWorkingDirectoryEmptyError { get { return "A working folder is required."; } }
        public static string TaskDataDirectoryEmptyError { get { return "A data folder is required."; } }
        public static string TaskErrorLogNameEmptyError { get { return "An error log name is required."; } }
        public static string TaskEventLogNameEmptyError { get { return "An event log name is required."; } }
    }
}
