/*
 * Provides fixed English titles and instructions for the network settings' clean-up dialogs as
 * static properties. They sit in the ObriRia.Resources namespace.
 */
namespace ObriRia.Resources
{
    /// <summary>
    /// Texts of the network settings' clean-up dialogs (AutoCleanupDetails, DirectoryCleanup).
    /// </summary>
    public static class NetworkSettingsResources
    {
        public static string RunHour_Title { get { return "Run at hour"; } }
        /// <summary>
        /// The stated range of 0 to 23 is only text; the value is not checked here.
        /// </summary>
        public static string RunHour_Instruct { get { return "The hour of the day (0 to 23) the directory clean-up runs."; } }
        public static string RecentFolderSettings_Title { get { return "Recent entries"; } }
        public static string RecentFolderSettings_DaysToKeep { get { return "Days to keep"; } }
        /// <summary>
        /// Recent entries and archive entries each have their own days-to-keep setting.
        /// </summary>
        public static string RecentFolderSettings_Instruct { get { return "Entries older than this many days are cleaned up."; } }
        public static string ArchiveSettings_Title { get { return "Archive"; } }
        public static string ArchiveSettings_DaysToKeep { get { return "Days to keep"; } }
        public static string ArchiveSettings_Instruct { get { return "Archived entries older than this many days are deleted."; } }
        /// <summary>
        /// Confirmation text shown before a clean-up is started by hand.
        /// </summary>
        public static string confirmDeletion { get { return "Clean up the directory entries now?"; } }
        public static string cleanupTaskRunning { get { return "The clean-up is running"; } }
    }
}
