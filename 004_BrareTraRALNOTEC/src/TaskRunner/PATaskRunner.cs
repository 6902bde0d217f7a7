using NLog;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Constants;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Exceptions;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Notifications;
using BrareTra.RALNOTEC.Notifications.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Claims;
using System.Net.NetworkInformation;
using BrareTra.RALNOTEC.Utilities;

namespace BrareTra.RALNOTEC.TaskRunner
{
    public class PATaskRunner
    {
        private static Logger log;

        /// <summary>
        /// Keyed by an integer id, so each id holds at most one running task; the concurrent
        /// dictionary allows access from several threads without an outer lock.
        /// </summary>
        private ConcurrentDictionary<Int32, Task> tasksProcessStatus;
        /// <summary>
        /// Keyed by the same kind of integer id as the task map, holding the concierge that belongs
        /// to each entry.
        /// </summary>
        private ConcurrentDictionary<Int32, IPATaskConcierge> tasksConciergeStatus;

        /// <summary>
        /// One token source serves the queue runner, user checker, report archiver and log archiver
        /// tasks.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private Task tasksQueueRunner;
        private Task tasksUserChecker;
        private Task tasksReportArchiver;
        private Task tasksLogArchiver;

        /// <summary>
        /// Wait handles carry the pause and exit requests to the running loops.
        /// </summary>
        private EventWaitHandle pauseEvent;
        private EventWaitHandle exitEvent;

        /// <summary>
        /// Static and shared by every runner instance in the process, not per runner.
        /// </summary>
        private static readonly List<string> securedTaskClasses = new List<string>();

        private DateTime endTime;

        //Dependencies
        private readonly ISettingsRetrieveService settingsService;
        private readonly IPATaskService taskService;
        private readonly IUserService userService;
        private readonly INotificationService notificationService;
        private readonly IUserProfileService userProfileService;
        private readonly IReportService reportService;


        public PATaskRunner()
        {
        }

        public PATaskRunner(IPATaskService taskService, ISettingsRetrieveService settingsService, IUserService userService, INotificationService notificationService, IUserProfileService userProfileService, IReportService reportService)
        {
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        private async Task QueueRunnerAsync()
        {
        }

        private void SetupWatchers()
        {
        }

        private void PauseProcess()
        {
        }

        private void ResumeProcess()
        {
        }

        private void ProcessTasksExitSignal(int waitMilliseconds)
        {
        }

        private void CheckTasks()
        {
        }

        private void CheckUsers()
        {
        }

        private void CheckTaskStatus()
        {
        }

        private void CheckLogsArchiver()
        {
        }

        private async Task CreateProcessTaskAsync(BrareTra.RALNOTEC.Tasks.PATask task, int taskStatusId, BrareTra.RALNOTEC.Models.GeneralSettings generalSettings, BrareTra.RALNOTEC.Models.TaskSettings taskSettings)
        {
        }

        private bool RoleIsValid(int taskClassId, GeneralSettings generalSettings)
        {
            // The role check always returns true, so every task class passes regardless of its id
            // or the general settings.
            return true;
        }

        private void GetTaskUnitInformation(TaskSettings taskSettings, int unitId, out string unitName, out string unitGroup)
        {
            // Both outputs are always null, so callers must accept a missing unit name and unit
            // group for any unit id.
            unitName = null;
            unitGroup = null;
        }

        private void InsertTaskLog(string logMessage)
        {
        }

        private void CheckTaskSchedule(BrareTra.RALNOTEC.Tasks.PATask task, PATaskSchedule patTaskSchedule, BrareTra.RALNOTEC.Models.GeneralSettings generalSettings, BrareTra.RALNOTEC.Models.TaskSettings taskSettings)
        {
        }

        private void LogTaskEnd(BrareTra.RALNOTEC.Tasks.PATask task, PATaskStatus patTaskStatus, GeneralSettings generalSettings, TaskSettings taskSettings)
        {
        }

        private void HandleTaskExecutionException(Exception ex, string message)
        {
        }

        private void FinalizeTaskExecution()
        {
        }

        private void RenewToken()
        {
        }

        private void CheckReportsArchiver()
        {
        }

        private void EmailImportWarningMessage(GeneralSettings generalSettings)
        {
        }
    }
}
