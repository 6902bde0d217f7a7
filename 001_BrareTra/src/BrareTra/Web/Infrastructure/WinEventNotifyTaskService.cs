using System.Diagnostics;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using NLog;
using static BrareTra.RALNOTEC.Models.Constants;
using BrareTra.RALNOTEC.Notifications;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Using Windows Event to Report Notification
    /// </summary>
    public class WinEventNotifyTaskService : INotifyTaskService
    {
        /// <summary>
        /// This field is never assigned in the code shown.
        /// </summary>
        private static WinEventNotifyTaskService eventAuditLogger;

        /// <summary>
        /// Default constructor
        /// </summary>
        public WinEventNotifyTaskService()
        {
            // Registers this instance as the global notification sink; the last instance
            // constructed wins.
            NotificationService.NotifyTask = this;
        }

        /// <summary>
        /// Write an error to the log
        /// </summary>
        private void WriteToWinEventLog(string message)
        {
            // Writing requires the event source to already exist or the process to have rights to
            // create it; otherwise EventLog.WriteEntry throws, and that exception reaches the
            // caller of TaskCancelled or UserTaskStarted.
            EventLog.WriteEntry(LibraryConstant.SourceName, message, EventLogEntryType.Error, LibraryConstant.ErrEventID);
        }

        #region INotifyTaskService implementation
        /// <summary>
        /// User has cancelled any pending tasks
        /// </summary>
        public void TaskCancelled()
        {
            // Logged at Error level with the fixed error event id, even though a cancellation is
            // reported.
            WriteToWinEventLog("User Cancelled Operation");
        }

        /// <summary>
        /// Also written as an Error entry with the same event id as cancellations, so the message
        /// text is the only way to tell them apart.
        /// </summary>
        public void UserTaskStarted()
        {
            WriteToWinEventLog("Task Started by a User");
        }
        #endregion
    }
}
