namespace BrareTra.RALNOTEC.Models
{
    public static partial class Constants
    {
        /// <summary>
        /// The event log source and event id under which the site's task notifier (WinEventNotifyTaskService) writes.
        /// </summary>
        public static class LibraryConstant
        {
            public const string SourceName = "BrareTra";

            public const int ErrEventID = 1;
        }
    }
}
