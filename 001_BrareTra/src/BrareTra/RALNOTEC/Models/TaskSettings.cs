namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Settings stored as a SettingsBlob of its own type. The three AutoCleanup values are plain
    /// ints with no range check: 0 disables the matching cleanup, and nothing here rejects negative
    /// numbers. WorkingFolderPath and PayloadDirectoryPath are not checked for existence or format
    /// when set.
    /// </summary>
    public class TaskSettings : SettingsBlob<TaskSettings>
    {
        /* Methods */
        #region Constructor

        public TaskSettings()
        {
        }
        #endregion

        /// <summary>
        /// The message of a clean-up period out of its range (0 to 365 days), as the settings form shows it.
        /// </summary>
        public static string CleanupDaysInvalid { get { return "A clean-up period is 0 to 365 days."; } }

        #region WorkingFolderPath

        /// <summary>
        /// Root working folder for task working directories.
        /// </summary>
        public string WorkingFolderPath { get; set; }
        #endregion

        #region PayloadDirectoryPath

        /// <summary>
        /// Directory for task payloads.
        /// </summary>
        public string PayloadDirectoryPath { get; set; }
        #endregion

        #region ErrorLogName
        /// <summary>
        ///  Error log name to be ised for task-specific error log.
        /// </summary>
        public string ErrorLogName { get; set; }
        #endregion

        #region EventLogName
        /// <summary>
        /// Event Log name to be used for task-specific event log.
        /// </summary>
        public string EventLogName { get; set; }
        #endregion

        #region AutoCleanupTaskHistoryDays
        /// <summary>
        /// Auto cleanup task history after remaining days. Zero means
        /// no cleanup is done. If days is sey, all tasks whose endtime has passed,
        /// and the task directory is removed. The task class is set to LashHistory if not otherwise set by the task creator.
        /// </summary>
        public int AutoCleanupTaskHistoryDays { get; set; }
        #endregion

        #region AutoCleanupServerLogsDays
        /// <summary>
        /// Auto cleanup task server event logs after remaining days. Zero means
        /// no cleanup is done. You can safely delete a whole bunch of tasks (including event log db recrods) .
        /// if the task class matches ServerEvents. The directory can then be deleted.
        /// </summary>
        public int AutoCleanupServerLogsDays { get; set; }
        #endregion

        #region AutoCleanupJobEventsDays
        /// <summary>
        /// Auto cleanup device events after remaining days. Zero means
        /// no cleanup is done. You can safely delete a whole bunch of tasks (including event log db recrods)
        /// if the task class matches DeviceEvents. the folder can then be removed.
        /// </summary>
        public int AutoCleanupJobEventsDays { get; set; }
        #endregion

        #region Validate
        /// <summary>
        /// Validate.
        /// </summary>
        /// <returns></returns>
        public override ValidateResult Validate()
        {
            // Always returns null. Code that calls this override through SettingsBlob must treat a
            // null ValidateResult as the only outcome.
            return null;
        }
        #endregion
    }
}
