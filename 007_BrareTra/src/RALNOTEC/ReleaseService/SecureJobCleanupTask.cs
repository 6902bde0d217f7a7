/*
 * Runs a one-shot background clean-up of secure print jobs held in a queue store. ExecuteSyncTask
 * stops early unless an API server is found, the kiosk is activated and the secure settings pass
 * CheckValidSettings. It then runs CleanTask for each queue that matches the configured name.
 * CleanTask pulls ready tasks one at a time, flags each one as processed, moves Pending tasks to
 * Submitted, asks the secure service whether the job is still valid and cancels it if not. For a
 * valid job, CheckTask fetches a task in Success status and passes it through CheckUserTask to
 * PrintJobActionManager.SecureJobProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
namespace BrareTra.RALNOTEC.ReleaseService
{
    class SecureJobCleanupTask
    {
        private string _hostServerName;
        private ISecureService _secureService;
        private IQueueService _queueService;
        private ISettingsRetrieveService _settingsRetrieveService;
        private CancellationTokenSource _tokenSource;
        private Task _task;
        private DateTime _nextRun;
        private static NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public SecureJobCleanupTask(string hostServerName)
            : this(hostServerName, new QueueService(), new SecureService(), new SettingsRetrieveService())
        {
        }

        public SecureJobCleanupTask(string hostServerName, IQueueService queueService, ISecureService secureService, ISettingsRetrieveService settingsService)
        {
            _queueService = queueService;
            _secureService = secureService;
            _settingsRetrieveService = settingsService;

            _tokenSource = new CancellationTokenSource();
            // The task is created here but not started. Start may be called only once, because a
            // second Task.Start throws InvalidOperationException. Stop cancels the token passed
            // here, but ExecuteSyncTask never reads that token, so a run already in progress
            // continues to its end.
            _task = new Task(ExecuteSyncTask, _tokenSource.Token);
        }

        public void Start()
        {
            _task.Start();
        }

        public void Stop()
        {
            _tokenSource.Cancel();
        }

        private void ExecuteSyncTask()
        {
            var _maxRetries = 3;

            Logger.Trace("Start secure job clean up.");

            var _apiServer = _settingsRetrieveService.GetApiServer();

            if (_apiServer == null)
            {
                Logger.Error("Couldnt get API server");
                return;
            }

            if (CloudSyncService.IsKioskActivated(_apiServer, _settingsRetrieveService) == false)
            {
                // All other non-activated servers are ignored
                return;
            }

            var cloudSyncApiClient = new CloudSyncApiClient(_apiServer.Credentials, _queueService);

            Logger.Debug("User Secure Server...");

            var settings = _settingsRetrieveService.GetSecureSettings();

            if (!CheckValidSettings(settings))
            {
                return;
            }

            var queuName = _settingsRetrieveService.GetQueueName();
            // Only queues whose PrintSpoolName exactly equals the configured queue name are
            // cleaned.
            var queues = _queueService.GetQueues().Where(q => q.PrintSpoolName == queuName);

            foreach (BrareTra.RALNOTEC.DataLayer.Queue q in queues)
            {
                Logger.Debug($"Cleanup queue {q.PrintSpoolName}");
                // The server id is read and converted to int on every iteration and passed as
                // installationId. CleanTask logs it as the tenant and also passes it as
                // CheckTask's tenant id.
                CleanTask(settings, Convert.ToInt32(_settingsRetrieveService.GetServerId()), q , _maxRetries);
            }

            Logger.Trace("Secure job clean up finished.");
        }

        private void CheckTask(SecureSettings settings, int installationId, List<CloudSyncTask> cloudSyncQueue, int tenantId, int queueId)
        {
            Logger.Debug($"Check tasks on queue {queueId} of tenant {tenantId}");

            var count = 0;
            // Setting the start a day in the past makes the time condition true, and success also
            // starts true, so the body runs at least once.
            var lastCheck = DateTime.Now.AddDays(-1);
            var success = true;

            while (DateTime.Now.Subtract(lastCheck) >= new TimeSpan(0, 5, 0) || success || count < 100)
            {
                lastCheck = DateTime.Now;
                Logger.Debug("Sleep 5 seconds");
                // Each pass waits 5 seconds and then looks for a task in Success status on the
                // queue.
                Thread.Sleep(5000);

                CloudSyncTask task = null;

                task = _queueService.GetTaskByStatus(queueId, TaskStatus.Success, true);

                if (task == null)
                {
                    Logger.Debug($"No task with success status found for {queueId}");
                    break;
                }

                // A task already flagged as processed ends the check without calling the job
                // process.
                if (task.IsSecureJobProcessed)
                {
                    Logger.Debug($"Task {task.TaskId} has been processed");
                    break;
                }

                if (count > 100)
                {
                    Logger.Error($"Job {task.DocumentName} may have failed for queue {queueId} of tenant {tenantId}");
                    break;
                }

                success = CheckUserTask(task, settings);

                count += 1;

                // The body always ends here, so each call checks at most one task.
                break;
            }
        }

        //Returns false if no tasks remaining
        private bool CheckUserTask(CloudSyncTask theTask, SecureSettings settings)
        {
            //Create a secure job and return true if there are further task remaining
            return PrintJobActionManager.SecureJobProcess(theTask, _settingsRetrieveService, _queueService, settings, false, _secureService, CloudSyncTask.JobProcessType.SecureOne);
        }

        /// <summary>
        /// Loops over the queue's tasks that are ready for sync until none remain or a step fails.
        /// Every fetched task is flagged IsSecureJobProcessed and saved before its status is
        /// examined.
        /// </summary>
        private void CleanTask(SecureSettings settings, int installationId, BrareTra.RALNOTEC.DataLayer.Queue theQueue, int maxRetries)
        {
            Logger.Debug($"Clean tasks on queue {theQueue.QueueId} of tenant {installationId}");

            var count = 0;
            CloudSyncTask task = null;
            // The one-minute span is passed to GetNextTaskReadyForSync. The 3-hour span gives a
            // status expiry of 10800 seconds.
            TimeSpan _syncStartedNextRetryAt = new TimeSpan(0, 1, 0);
            int _statusExpirySeconds = (int)new TimeSpan(3, 0, 0).TotalSeconds;

            while (true)
            {
                task = _queueService.GetNextTaskReadyForSync(theQueue.QueueId, _syncStartedNextRetryAt, null, false);

                // A null task, or one whose id is an empty Guid, ends the loop.
                if (task != null && task.TaskId != Guid.Empty)
                {
                    task.IsSecureJobProcessed = true;
                    _queueService.Update(task);
                    Logger.Debug($"Check if task {task.TaskId} is OK to go...");
                    // Only Pending tasks go on; any other status is logged as an error and stops
                    // the loop.
                    if (task.StatusId == (byte)TaskStatus.Pending)
                    {
                        var taskExpiresAt = DateTime.UtcNow.AddSeconds(_statusExpirySeconds);
                        // Moves the task to Submitted with an expiry 3 hours from now; if the
                        // store reports failure, the loop stops.
                        var status = _queueService.UpdateTaskStatus(task.TaskId, new CloudSyncTaskQueueStatus()
                        {
                            ExpiresAt = taskExpiresAt,
                            LastUpdateTime = DateTime.UtcNow,
                            StatusId = (byte)TaskStatus.Submitted
                        });

                        if (!status)
                        {
                            Logger.Error($"Update task {task.TaskId} status failed.");
                            break;
                        }

                        try
                        {
                            // Any exception from the validity check is logged and stops the loop,
                            // even though the task has already been set to Submitted.
                            var jobValid = _secureService.IsPrintJobValid(task.SecureId);

                            if (!jobValid)
                            {
                                // An invalid job is marked Cancelled with an expiry of now and a
                                // retry count one higher, and then the loop stops.
                                var statusUpdateData = new CloudSyncTaskQueueStatus()
                                {
                                    LogMessage = "Job expired.",
                                    ExpiresAt = DateTime.UtcNow,
                                    RetryCount = task.RetryCount + 1,
                                    StatusId = (byte)TaskStatus.Cancelled
                                };

                                _queueService.UpdateTaskStatus(task.TaskId, statusUpdateData);
                                Logger.Error($"Job id {task.TaskId} is expired.");
                                break;
                            }
                            else
                            {
                                Logger.Debug("Job is valid.");
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Get job info for task {task.TaskId} failed. Exception: {e.Message} StackTrace: {e.StackTrace}.");
                            break;
                        }

                        // Clean up successful tasks
                        CheckTask(settings, installationId, null, installationId, theQueue.QueueId);
                    }
                    else
                    {
                        Logger.Error($"Update task {task.TaskId} status failed.");
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Rejects missing settings, a ctPAKiosk device type or disabled auto clean-up, and logs
        /// each reason. All three checks must pass for the run to continue.
        /// </summary>
        bool CheckValidSettings(SecureSettings settings)
        {
            if (settings == null)
            {
                Logger.Error("Could not get secure settings");
                return false;
            }
            if (settings.DeviceType == KioskType.ctPAKiosk)
            {
                Logger.Error("This instance of CloudSync is not configured to work with a BrareTra Secure Server");
                return false;
            }
            if (!settings.AutoCleanupEnabled)
            {
                Logger.Error("Secure Cloud Sync disabled.");
                return false;
            }
            return true;
        }
    }
}
