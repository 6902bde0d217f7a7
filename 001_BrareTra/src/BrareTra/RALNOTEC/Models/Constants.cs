namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// All three ids share 0, so 0 cannot be told apart between anonymous user and the all-groups
    /// ids.
    /// </summary>
    public static partial class Constants
    {
        public static int AnonymousUserId
        {
            get { return 0; }
        }
         
        public static int AllUsersGroup 
        {
            get { return 0; }
        }

        public static int AllPrintersGroup
        {
            get { return 0; }
        }

        /// <summary>The names of the entities the messages name.</summary>
        public static class Entities
        {
            public const string QUEUE = "queue";
        }

        /// <summary>
        /// Messages the report services give back.
        /// </summary>
        public static class Messages
        {
            public const string GENERAL_REPORT_NOT_FOUND = "The report could not be found.";
        }

        /// <summary>
        /// The actions an import record line names for a user (a loaded row).
        /// </summary>
        public static class ImportScenario
        {
            public const string ImportAction_Load = "Load";
        }
    }

    public static class StringFormatExtensions
    {
        public static string FormatWith(this string format, params object[] values)
        {
            return string.Format(format, values);
        }
    }

    /// <summary>
    /// The model state keys that the validations give their errors under.
    /// </summary>
    public static class Constant
    {
        public static class MvcModelState
        {
            public const string GOOGLECONNECTFAILED = "GoogleConnectFailed";
            public const string QUEUENAME = "QueueName";
            /// <summary>The page's own message (the validation summary's).</summary>
            public const string GLOBAL_MESSAGE = "";
        }
    }
}
