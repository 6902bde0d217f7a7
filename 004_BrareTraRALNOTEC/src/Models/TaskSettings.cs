/*
 * Holds settings for tasks as a SettingsBlob of its own type: two folder paths, two log names, and
 * day counts for automatic cleanup of task history, server logs and job events.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Helpers;

namespace BrareTra.RALNOTEC.Models
{
    public class TaskSettings : SettingsBlob<TaskSettings>
    {
        public TaskSettings()
        {
        }

        public string WorkingFolderPath { get; set; }
        public string PayloadDirectoryPath { get; set; }
        public string ErrorLogName { get; set; }
        public string EventLogName { get; set; }
        public int AutoCleanupTaskHistoryDays { get; set; }
        public int AutoCleanupServerLogsDays { get; set; }
        public int AutoCleanupJobEventsDays { get; set; }

        /// <summary>
        /// Always returns null, which is what TransactionCode.Validate returns when all of its
        /// checks pass.
        /// </summary>
        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
