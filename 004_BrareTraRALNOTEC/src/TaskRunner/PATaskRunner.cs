/*
 * Runs a background service made of four polling loops: one starts scheduled tasks and passes on
 * cancel requests, one resets member balances, and two remove old report builds, task history and
 * server logs. Start builds the shared state (the maps of running tasks and their concierges, the
 * cancellation source, and the pause and exit events) before any loop runs, and Stop relies on
 * that state existing. Each loop waits on the pause event, runs its check, logs and swallows any
 * exception, then waits on the exit event for its interval. Each started task runs as its own
 * asynchronous call. While it runs, it keeps its concierge in a shared map, so the queue loop can
 * ask it to cancel and Stop can wait for it to end.
 */
using NLog;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Notifications;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Claims;
using System.Net.NetworkInformation;

namespace BrareTra.RALNOTEC.TaskRunner
{
    public class PATaskRunner
    {
        /// <summary>
        /// Assigned by every constructor call; being static, the one logger is shared by all
        /// instances.
        /// </summary>
        private static Logger log;

        /// <summary>
        /// Keyed by task status id; holds the call started in CheckTaskSchedule, which removes its
        /// own entry when it ends, and Stop waits on whatever is left.
        /// </summary>
        private ConcurrentDictionary<Int32, Task> tasksProcessStatus;
        /// <summary>
        /// Keyed by task status id; an entry exists only while that task executes, and it is the
        /// only route by which cancel requests reach a task.
        /// </summary>
        private ConcurrentDictionary<Int32, IPATaskConcierge> tasksConciergeStatus;

        private CancellationTokenSource cancellationTokenSource;
        private Task tasksQueueRunner;
        private Task tasksUserChecker;
        private Task tasksReportArchiver;
        private Task tasksLogArchiver;

        /// <summary>
        /// Manual reset and created signalled, so loops run freely; resetting it makes each loop
        /// block before its next check, not in the middle of one.
        /// </summary>
        private EventWaitHandle pauseEvent;
        /// <summary>
        /// Set only by Stop; it cuts every loop's interval wait short.
        /// </summary>
        private EventWaitHandle exitEvent;

        private static readonly List<string> securedTaskClasses = new List<string>();

        /// <summary>
        /// Written when Stop finishes; the local of the same name in LogTaskEnd hides this field.
        /// </summary>
        private DateTime endTime;

        //Dependencies
        private readonly ISettingsRetrieveService settingsService;
        private readonly IPATaskService taskService;
        private readonly IUserService userService;
        private readonly INotificationService notificationService;
        private readonly IUserProfileService userProfileService;
        private readonly IReportService reportService;


        /// <summary>
        /// How often each loop wakes: the queue runner checks schedules and cancel requests, the
        /// user checker resets balances, the archivers remove old history, builds and logs.
        /// </summary>
        private const int QueueRunnerWaitMilliseconds = 10000;
        /// <summary>
        /// One hour, so balances are reset and old files removed at most hourly after the first run
        /// at start.
        /// </summary>
        private const int UserCheckerWaitMilliseconds = 3600000;
        private const int ArchiverWaitMilliseconds = 3600000;

        /// <summary>
        /// The one settings service built here is shared with the notification service.
        /// </summary>
        public PATaskRunner()
            : this(new SettingsRetrieveService())
        {
        }

        private PATaskRunner(SettingsRetrieveService settingsService)
            : this(new PATaskService(), settingsService, new UserService(), new NotificationService(settingsService), new UserProfileService(), new ReportService())
        {
        }

        /// <summary>
        /// Only stores the services; nothing runs until Start.
        /// </summary>
        public PATaskRunner(IPATaskService taskService, ISettingsRetrieveService settingsService, IUserService userService, INotificationService notificationService, IUserProfileService userProfileService, IReportService reportService)
        {
            log = LogManager.GetCurrentClassLogger();
            this.taskService = taskService;
            this.settingsService = settingsService;
            this.userService = userService;
            this.notificationService = notificationService;
            this.userProfileService = userProfileService;
            this.reportService = reportService;
        }

        /// <summary>
        /// The state must exist before SetupWatchers, because each loop reads the token and events
        /// as soon as it begins.
        /// </summary>
        public void Start()
        {
            tasksProcessStatus = new ConcurrentDictionary<int, Task>();
            tasksConciergeStatus = new ConcurrentDictionary<int, IPATaskConcierge>();
            cancellationTokenSource = new CancellationTokenSource();
            pauseEvent = new ManualResetEvent(true);
            exitEvent = new ManualResetEvent(false);
            // Statuses left in Cancelling by a previous run can never finish now.
            taskService.UpdateCancellingStatusToCancelled();
            SetupWatchers();
            log.Info("Task runner started.");
        }

        /// <summary>
        /// A null exit event means Start never ran or Stop already finished, so a second call does
        /// nothing.
        /// </summary>
        public void Stop()
        {
            if (exitEvent == null)
                return;
            exitEvent.Set();
            // A paused loop must wake to see the exit signal.
            ResumeProcess();
            // The same token is handed to the clean-up runs, so a clean-up in progress can also
            // see the stop.
            cancellationTokenSource.Cancel();
            // A start that failed part way has not started every loop.
            Task.WaitAll(new[] { tasksQueueRunner, tasksUserChecker, tasksReportArchiver, tasksLogArchiver }.Where(t => t != null).ToArray());
            // This runs only after every loop has ended, so no new task can be added while the
            // running ones are awaited.
            FinalizeTaskExecution();
            exitEvent.Dispose();
            exitEvent = null;
            log.Info("Task runner stopped.");
        }

        /// <summary>
        /// Cancel requests are handled before new schedules are started, once every ten seconds;
        /// the wait runs through Task.Run and is awaited, so the loop itself does not hold a thread
        /// while idle.
        /// </summary>
        private async Task QueueRunnerAsync()
        {
            while (!cancellationTokenSource.IsCancellationRequested)
            {
                pauseEvent.WaitOne();
                try
                {
                    CheckTaskStatus();
                    CheckTasks();
                }
                catch (Exception ex)
                {
                    HandleTaskExecutionException(ex, "Checking the task queue failed.");
                }
                await Task.Run(() => ProcessTasksExitSignal(QueueRunnerWaitMilliseconds)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Each loop runs on the thread pool, and its first check runs at once instead of after one
        /// interval.
        /// </summary>
        private void SetupWatchers()
        {
            tasksQueueRunner = Task.Run(() => QueueRunnerAsync());
            tasksUserChecker = Task.Run(() => RunLoop(CheckUsers, UserCheckerWaitMilliseconds));
            tasksReportArchiver = Task.Run(() => RunLoop(CheckReportsArchiver, ArchiverWaitMilliseconds));
            tasksLogArchiver = Task.Run(() => RunLoop(CheckLogsArchiver, ArchiverWaitMilliseconds));
        }

        /// <summary>
        /// Runs one check now and then once per wait until the runner stops.
        /// </summary>
        private void RunLoop(Action check, int waitMilliseconds)
        {
            while (!cancellationTokenSource.IsCancellationRequested)
            {
                pauseEvent.WaitOne();
                try
                {
                    check();
                }
                catch (Exception ex)
                {
                    // The check's method name labels the log entry, e.g. "CheckUsers failed.".
                    HandleTaskExecutionException(ex, check.Method.Name + " failed.");
                }
                ProcessTasksExitSignal(waitMilliseconds);
            }
        }

        private void PauseProcess()
        {
            pauseEvent.Reset();
        }

        private void ResumeProcess()
        {
            pauseEvent.Set();
        }

        /// <summary>
        /// With no exit signal this returns after the full wait, e.g. 10000 ms for the queue loop,
        /// and the loop then checks the token again.
        /// </summary>
        private void ProcessTasksExitSignal(int waitMilliseconds)
        {
            // The exit signal ends the wait early and cancels every loop.
            if (exitEvent.WaitOne(waitMilliseconds))
                cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// The settings are read once per pass and shared by every schedule started in it; a stop
        /// request ends the pass between schedules.
        /// </summary>
        private void CheckTasks()
        {
            var now = DateTime.Now;
            var generalSettings = settingsService.GetGeneralSettings();
            // With no settings stored yet, nothing is due for clean-up.
            var taskSettings = settingsService.GetTaskSettings() ?? new TaskSettings();
            foreach (var schedule in taskService.GetPendingSchedules(now))
            {
                if (cancellationTokenSource.IsCancellationRequested)
                    break;
                // A schedule whose task can't be built or started does not hold up the others.
                try
                {
                    // A null task from GetTask is ignored by CheckTaskSchedule and not treated as
                    // an error.
                    CheckTaskSchedule(taskService.GetTask(schedule.TaskId), schedule, generalSettings, taskSettings);
                }
                catch (Exception ex)
                {
                    HandleTaskExecutionException(ex, "Schedule " + schedule.Name + " could not start its task.");
                }
            }
        }

        private void CheckUsers()
        {
            userProfileService.AutoResetMemberBalances();
        }

        /// <summary>
        /// A cancel request for a status with no concierge here, because its task is not running in
        /// this process, is left untouched.
        /// </summary>
        private void CheckTaskStatus()
        {
            // A running task is asked to stop; its concierge then finishes it as cancelled.
            foreach (var status in taskService.GetCancelPending())
            {
                IPATaskConcierge concierge;
                if (tasksConciergeStatus.TryGetValue(status.TaskStatusId, out concierge))
                    concierge.RequestCancel();
            }
        }

        /// <summary>
        /// A setting of 30 removes entries older than 30 days before now; zero or a negative value
        /// skips that clean-up.
        /// </summary>
        private void CheckLogsArchiver()
        {
            // With no settings stored yet, nothing is due for clean-up.
            var taskSettings = settingsService.GetTaskSettings() ?? new TaskSettings();
            // The task history first: a missing web log folder makes the server log clean-up throw.
            if (taskSettings.AutoCleanupTaskHistoryDays > 0)
                new CleanupTaskHistory(taskService).Run(cancellationTokenSource, DateTime.Now.AddDays(-taskSettings.AutoCleanupTaskHistoryDays));
            if (taskSettings.AutoCleanupServerLogsDays > 0)
                new CleanupServerLogs().Run(cancellationTokenSource, DateTime.Now.AddDays(-taskSettings.AutoCleanupServerLogsDays));
        }

        /// <summary>
        /// The code up to the first await that actually yields runs on the queue loop's thread
        /// inside CheckTaskSchedule, so folder creation happens before that method stores the
        /// returned task.
        /// </summary>
        private async Task CreateProcessTaskAsync(BrareTra.RALNOTEC.Tasks.PATask task, int taskStatusId, BrareTra.RALNOTEC.Models.GeneralSettings generalSettings, BrareTra.RALNOTEC.Models.TaskSettings taskSettings)
        {
            string workingPath, dataPath;
            PATaskLogger logger;
            try
            {
                workingPath = BrareTra.RALNOTEC.Tasks.PATask.CreateDirectoryForTask(taskSettings.WorkingFolderPath, taskStatusId);
                dataPath = BrareTra.RALNOTEC.Tasks.PATask.CreateDirectoryForTask(taskSettings.PayloadDirectoryPath, taskStatusId);
                logger = new PATaskLogger(workingPath, taskSettings.EventLogName, taskSettings.ErrorLogName, null);
            }
            catch (Exception ex)
            {
                // No task folders or log names (e.g. no task settings stored): the task can't run, its status ends unsuccessful.
                HandleTaskExecutionException(ex, "Task " + task.Name + " failed: its task folders and logs could not be made.");
                // This path returns before LogTaskEnd, so no finish mail is sent for it.
                var status = taskService.GetStatusById(taskStatusId);
                status.State = PATaskState.Unsuccessful;
                status.Message = ex.Message;
                status.EndTimeStamp = DateTime.Now;
                taskService.UpdateStatus(status);
                return;
            }
            using (var concierge = new PATaskConcierge(taskService, logger, taskStatusId, workingPath, dataPath))
            {
                // The concierge is registered before the start is recorded, so a cancel request
                // can reach it at any point while the task executes.
                tasksConciergeStatus[taskStatusId] = concierge;
                try
                {
                    InsertTaskLog("Task " + task.Name + " started, status " + taskStatusId + ".");
                    concierge.NotifyStart();
                    var result = await task.ExecuteAsync(concierge).ConfigureAwait(false);
                    // The task's own result state is converted to a status state before the
                    // concierge records the end.
                    concierge.NotifyFinish(result.State.ToTaskState(), result.Message);
                }
                catch (Exception ex)
                {
                    HandleTaskExecutionException(ex, "Task " + task.Name + " failed.");
                    logger.Error(ex);
                    concierge.NotifyFinish(PATaskState.Unsuccessful, ex.Message);
                }
                finally
                {
                    IPATaskConcierge removed;
                    // Removed in finally, even after a failure, so that later cancel requests
                    // never reach a disposed concierge.
                    tasksConciergeStatus.TryRemove(taskStatusId, out removed);
                }
            }
            // The status is read again here because the concierge has just written the final state
            // and message.
            LogTaskEnd(task, taskService.GetStatusById(taskStatusId), generalSettings, taskSettings);
            Task finished;
            tasksProcessStatus.TryRemove(taskStatusId, out finished);
        }

        private bool RoleIsValid(int taskClassId, GeneralSettings generalSettings)
        {
            return true;
        }

        private void GetTaskUnitInformation(TaskSettings taskSettings, int unitId, out string unitName, out string unitGroup)
        {
            unitName = null;
            unitGroup = null;
        }

        private void InsertTaskLog(string logMessage)
        {
            log.Info(logMessage);
        }

        private void CheckTaskSchedule(BrareTra.RALNOTEC.Tasks.PATask task, PATaskSchedule patTaskSchedule, BrareTra.RALNOTEC.Models.GeneralSettings generalSettings, BrareTra.RALNOTEC.Models.TaskSettings taskSettings)
        {
            // A missing task or a disabled schedule starts nothing and leaves the schedule
            // unchanged.
            if (task == null || !patTaskSchedule.Enabled || !RoleIsValid((int)task.TaskClass, generalSettings))
                return;

            var status = task.CreateScheduleInitiatedStatus(patTaskSchedule.Name, patTaskSchedule.TaskScheduleId);
            status.TaskId = task.TaskId;
            status.TaskClass = task.TaskClass;
            status.Name = task.Name;
            status.StartTimeStamp = DateTime.Now;
            // If the status can't be created, the schedule's LastRun and NextRun stay as they
            // were.
            var created = taskService.CreateStatus(status);
            if (!created.Success)
            {
                InsertTaskLog("Task " + task.Name + " was not started: no status could be created.");
                return;
            }

            // The schedule moves on before the task runs, so a long task is not started twice.
            var now = DateTime.Now;
            patTaskSchedule.LastRun = now;
            // The next run keeps the schedule's time of day (and week day, month day, quarter, date);
            // a schedule that does not repeat is done.
            var nextRun = patTaskSchedule.NextRunAfter(now);
            // The schedule is saved before the task starts, so the next pass ten seconds later
            // already sees the new NextRun.
            if (nextRun.HasValue) patTaskSchedule.NextRun = nextRun; else patTaskSchedule.Enabled = false;
            taskService.UpdateSchedule(patTaskSchedule);

            // Stored under the new status id so that Stop can wait for this run to end.
            tasksProcessStatus[status.TaskStatusId] = CreateProcessTaskAsync(task, status.TaskStatusId, generalSettings, taskSettings);
        }

        private void LogTaskEnd(BrareTra.RALNOTEC.Tasks.PATask task, PATaskStatus patTaskStatus, GeneralSettings generalSettings, TaskSettings taskSettings)
        {
            if (patTaskStatus == null)
                return;
            // A status with no end time uses the current time for both the mail and the duration.
            var endTime = patTaskStatus.EndTimeStamp ?? DateTime.Now;
            InsertTaskLog("Task " + task.Name + " finished with " + patTaskStatus.State + ": " + patTaskStatus.Message);
            // The mail goes to the user who created the task: by id, else by the name the screens
            // keep (CreatorName: the site's sign-in name, a network name or a PIN).
            var creator = !task.SendEmailNotification ? null : task.CreatorId.HasValue ? userService.GetById(task.CreatorId.Value, false)
                : string.IsNullOrEmpty(task.CreatorName) ? null : userService.GetByNetworkName(task.CreatorName) ?? userService.GetByPIN(task.CreatorName);
            // No mail goes out when no creator is found or the creator has no primary address; the
            // duration is a TimeSpan string, e.g. a start at 10:00:00 and an end at 10:05:30 give
            // "00:05:30".
            if (creator != null && !string.IsNullOrEmpty(creator.PrimaryEmailAddress))
                notificationService.TaskFinished(creator.PrimaryEmailAddress, task.Name, task.TaskClass.ToString(), patTaskStatus.State.ToString(),
                    patTaskStatus.Message, endTime.ToString(), (endTime - patTaskStatus.StartTimeStamp).ToString());
        }

        /// <summary>
        /// Only logs the error; callers decide whether to go on, and the loops always do.
        /// </summary>
        private void HandleTaskExecutionException(Exception ex, string message)
        {
            log.Error(ex, message);
        }

        /// <summary>
        /// The wait has no time limit, so Stop returns only after every running task has ended,
        /// whether it heeds the cancel request or not.
        /// </summary>
        private void FinalizeTaskExecution()
        {
            // Running tasks are asked to stop and given their chance to record how they ended.
            foreach (var concierge in tasksConciergeStatus.Values)
                concierge.RequestCancel();
            Task.WaitAll(tasksProcessStatus.Values.ToArray());
            endTime = DateTime.Now;
        }

        private void RenewToken()
        {
        }

        /// <summary>
        /// Report builds use the same day count as the task history, e.g. 14 removes builds older
        /// than 14 days; zero or less keeps them all.
        /// </summary>
        private void CheckReportsArchiver()
        {
            // With no settings stored yet, nothing is due for clean-up.
            var taskSettings = settingsService.GetTaskSettings() ?? new TaskSettings();
            if (taskSettings.AutoCleanupTaskHistoryDays > 0)
                new CleanupReportBuilds(reportService).Run(cancellationTokenSource, DateTime.Now.AddDays(-taskSettings.AutoCleanupTaskHistoryDays));
        }

        private void EmailImportWarningMessage(GeneralSettings generalSettings)
        {
        }
    }
}
