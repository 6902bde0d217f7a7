/*
 * Holds the interactive wizard's page texts as compile-time constants. Some are whole sentences,
 * while others are lower-case clauses that read as fragments of a longer message. Because const
 * values are copied into the code that uses them, changing one requires recompiling that code.
 */
namespace BrareTra.RALNOTEC.DBConnectionWizard.Properties
{
    /// <summary>
    /// The texts of the interactive wizard's pages.
    /// </summary>
    internal static class Resources
    {
        public const string BAD_ADMIN_PASSWORD = "The administrator password is not correct.";
        public const string PA_DB_PASSWORD_INFO_A = "BrareTra database password";
        public const string CURRENT_PASS_IS_BLANK_INFORM = "the current password is asked (blank when there is none)";
        public const string SP_MONITORING_SERVICE_START_ATTEMPT = "the monitoring service is stopped while the password changes";
        public const string SETUP_STOP_MR_SERVICE_ERR_A = "The monitoring service could not be stopped";
        public const string MR_SERVICE_STOP_INFO_MESS_C = "Stop the service FenvoVoSvc and start the wizard again.";
        public const string PA_DB_CHANGE_PASSWORD_INFO_C = "the new password is asked";
        public const string OP_TO_CHANGE_PASS_INFO_C = "the programs connect with it from now on";
        public const string SETUP_START_MR_SERVICE_ERR_A = "The password is changed, but the monitoring service could not be started again.";
        public const string CHANGE_PASS_TRY_AGAIN_A = "The password could not be changed. Try again.";
    }
}
