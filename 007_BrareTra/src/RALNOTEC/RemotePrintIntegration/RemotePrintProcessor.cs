/*
 * Polls remote print devices on a background task and pulls their print jobs into storage through
 * the remote print service, as long as the licence check passes. Start launches the loop with a
 * fresh cancellation source, and Stop cancels it and waits for it, so Start must run before Stop.
 * Each pass first drains job data from devices with status New, moving a per-vendor completion
 * point forward. It then runs a capped second pass over the same devices that syncs those whose
 * last sync ended more than the polling interval ago, saving status before and after. Passes are
 * separated by a delay, and the wait event is signalled when the loop ends.
 */
using Newtonsoft.Json;
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DataLayer.Implementation;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace BrareTra.RALNOTEC.RemotePrintIntegration
{
    /// <summary>
    /// Represents processor for processing remote print data from all devices
    /// </summary>
    public class RemotePrintProcessor
    {
        #region Instance Members

        /// <summary>
        /// The running pipeline task, which Stop blocks on until the loop has exited.
        /// </summary>
        private Task _processingTask;
        /// <summary>
        /// Keyed by UniqueDeviceId. While a key is present, that device is skipped in the first
        /// pass. Completed entries are pruned at the start of every licensed pass.
        /// </summary>
        private Dictionary<int, Task> _processingTasks;
        /// <summary>
        /// Created in Start and cancelled and disposed in Stop. Its token ends both the while loop
        /// and any pending delay.
        /// </summary>
        private CancellationTokenSource _tokenSource;
        private IQueueService _queueService;
        private IRemotePrintService _remotePrintService;
        private static ILogger _logger;
        /// <summary>
        /// Supplied by the caller and set in the pipeline's finally block, so the parent learns the
        /// loop has ended whether it was cancelled or failed.
        /// </summary>
        private EventWaitHandle _waitEvent;
        private string _machineName;

        #endregion

        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="machineName">Current machine name</param>
        public RemotePrintProcessor(string machineName)
        {
            _machineName = machineName;
        }

        /// <summary>Starts processor thread</summary>
        /// <param name="waitEvent">Wait event for notifying parent thread</param>
        public void Start(EventWaitHandle waitEvent)
        {
            // The handle must be stored before the task starts, because the pipeline's finally
            // block sets it.
            _waitEvent = waitEvent;

            _logger.Info("Start Begin");

            // Each Start gets a new source, because Stop disposes the previous one.
            _tokenSource = new CancellationTokenSource();

            _processingTasks = new Dictionary<int, Task>();

            // Run
            _processingTask = Task.Run(async () => await ProcessDataPipeline(_tokenSource.Token), _tokenSource.Token);

            _logger.Info("Start End");
        }

        /// <summary>Stops processor thread</summary>
        public void Stop()
        {
            _logger.Info("Stop Begin");

            // Cancel must come before Wait, or Wait would block until the loop stopped on its own.
            // A cancel during a delay raises an exception that the pipeline's outer catch logs
            // before returning.
            _tokenSource.Cancel();

            _processingTask.Wait();

            // Disposed only after the task has finished, because the pipeline still reads the
            // token until then.
            _tokenSource.Dispose();

            _logger.Info("Stop End");
        }

        /// <summary>Main processor task</summary>
        async Task ProcessDataPipeline(CancellationToken token)
        {
            try
            {
                // Cancellation between passes is seen here and ends the loop without an exception.
                // Cancellation during a delay ends it through the outer catch instead.
                while (!token.IsCancellationRequested)
                {
                    bool useTasks = ConfigurationManager.AppSettings["multithreaded"] == "true";

                    if (await ValidateLicence())
                    {
                        // Seconds between syncs of one device. Convert.ToInt32 turns a missing
                        // setting into 0, which makes every device due.
                        var pollingInterval = Convert.ToInt32(ConfigurationManager.AppSettings["sync.interval"]);

                        // The keys are copied with ToList first, because removing entries while
                        // enumerating the dictionary would throw.
                        var tasksToRemove = _processingTasks.Where(pair => pair.Value.IsCompleted).Select(pair => pair.Key).ToList();

                        foreach (var id in tasksToRemove)
                        {
                            _logger.Debug("Removing task [{0}]", id);

                            _processingTasks.Remove(id);
                        }

                        // sync new remotePrint info to db
                        var remotePrintInfoSet = await _remotePrintService.GetRemotePrints(PARemotePrintSyncStatus.New);

                        // A null or empty result skips the first pass. The second pass guards
                        // against null on its own.
                        if (remotePrintInfoSet != null && remotePrintInfoSet.Any())
                        {
                            _logger.Debug("[THRD] [TRY] notification. {0}", _processingTasks.Count);

                            foreach (var remoteprint in remotePrintInfoSet)
                            {
                                try
                                {
                                    // Only devices still marked New that have no running task
                                    // entry are drained. Anything else is just logged.
                                    if (remoteprint.Status == PARemotePrintSyncStatus.New && !_processingTasks.ContainsKey(remoteprint.UniqueDeviceId))
                                    {
                                        _logger.Debug("[THRD] Task starting for device [{0}] task count [{1}]", remoteprint.DeviceHostReference, _processingTasks.Count);

                                        // The Processing status is set only in memory here. This
                                        // pass never saves it.
                                        remoteprint.Status = PARemotePrintSyncStatus.Processing;

                                        bool continueProcessing = true;

                                        // The loop repeats while conversion keeps yielding user
                                        // models. It stops on an empty result, on a Kyocera device
                                        // with no jobs, or on a Xerox job without print info. Only
                                        // the Xerox case clears the flag.
                                        while (continueProcessing)
                                        {
                                            var userModels = _remotePrintService.ConvertRemotePrintToResponseModels(remoteprint);

                                            // Sync runs before the emptiness check, so it is
                                            // called once more with an empty set on the last
                                            // round.
                                            var result = await _remotePrintService.Sync(userModels);

                                            if (!userModels.Any())
                                            {
                                                _logger.Debug("[TRY] No more data for device [{0}]", remoteprint.DeviceHostReference);
                                                break;
                                            }

                                            _logger.Debug("[TRY] Received data for device [{0}], jobs [{1}]", remoteprint.UniqueDeviceId, userModels.Count());

                                            var pagesProcessed = 0;

                                            if (remoteprint.RemotePrintType == PARemotePrintTypes.Konica
                                                || remoteprint.RemotePrintType == PARemotePrintTypes.Lexmark
                                                || remoteprint.RemotePrintType == PARemotePrintTypes.Ricoh)
                                            {
                                                // Takes the last job of the first user model as the
                                                // new completion point. An empty user or job list
                                                // throws here and is logged below.
                                                remoteprint.CompletionDate = userModels.FirstOrDefault().Jobs.LastOrDefault().CreatedAtUtc;
                                                // For these vendors, the last job's creation time
                                                // and page count become the completion point used
                                                // for the next conversion.
                                                remoteprint.LastPageCounted = userModels.FirstOrDefault().Jobs.LastOrDefault().Pages;
                                            }
                                            else if (remoteprint.RemotePrintType == PARemotePrintTypes.Xerox)
                                            {
                                                // The print info of the first job is checked before
                                                // use. Without it, draining for this device stops
                                                // and the foreach moves on.
                                                if (userModels.FirstOrDefault().Jobs.FirstOrDefault()?.PrintInfo == null)
                                                {
                                                    _logger.Error("Xerox JobInfo for device [{0}] not found", remoteprint.DeviceHostReference);
                                                    continueProcessing = false;
                                                    break;
                                                }

                                                // The completion date only moves forward. For
                                                // example, if it is 10:00 and PrintEndTime is 10:05,
                                                // it becomes 10:05; if PrintEndTime is 09:55, it
                                                // stays at 10:00.
                                                if (userModels.FirstOrDefault().Jobs.First().PrintInfo.PrintEndTime > remoteprint.CompletionDate)
                                                {
                                                    remoteprint.CompletionDate = userModels.FirstOrDefault().Jobs.FirstOrDefault().PrintInfo.PrintEndTime;
                                                }

                                                // Value throws when ImpressionCount is null, which
                                                // is logged below.
                                                pagesProcessed = userModels.FirstOrDefault().Jobs.FirstOrDefault().PrintInfo.ImpressionCount.Value;

                                                _logger.Info("[TRY] pageProcessed [{0}]", pagesProcessed);

                                                remoteprint.LastPageCounted = pagesProcessed;
                                            }
                                            else if (remoteprint.RemotePrintType == PARemotePrintTypes.Toshiba)
                                            {
                                                remoteprint.CompletionDate = userModels.FirstOrDefault().Jobs.LastOrDefault().CreatedAtUtc;
                                                remoteprint.LastPageCounted = userModels.FirstOrDefault().Jobs.LastOrDefault().Pages;
                                            }
                                            else if(remoteprint.RemotePrintType == PARemotePrintTypes.Kyocera)
                                            {
                                                // An empty Kyocera job list ends draining for this
                                                // device before any field is read.
                                                if(userModels.FirstOrDefault().Jobs.LastOrDefault() == null)
                                                {
                                                    _logger.Info("[TRY] No Job Sync response");
                                                    break;

                                                }
                                                remoteprint.CompletionDate = userModels.FirstOrDefault().Jobs.LastOrDefault().CreatedAtUtc;
                                                remoteprint.LastPageCounted = userModels.FirstOrDefault().Jobs.LastOrDefault().Pages;
                                            }

                                            _logger.Debug("[TRY] Updating remote print [{0}] jobs [{1}]", remoteprint.UniqueDeviceId, userModels.Count());

                                            // The jobs come from the awaited sync result, not from
                                            // the converted user models.
                                            _remotePrintService.UpdateJobs(remoteprint, result.Result.Jobs);
                                        }
                                    }
                                    else
                                    {
                                        _logger.Debug("[THRD] CONTINUE to start task for device [{0}] tasks count [{1}]", remoteprint.DeviceHostReference, _processingTasks.Count);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    HandleException(ex, string.Empty);
                                    // A failing device is logged and the pass moves on to the
                                    // next device, so the pipeline keeps running.
                                    continue;
                                }
                            }
                        }

                        // Counts the devices handled in the second pass. It is compared against
                        // device.sync.amount.
                        var j = 0;

                        // The null check in the condition skips this pass when the fetch returned
                        // null.
                        for (var i = 0; remotePrintInfoSet != null && i < remotePrintInfoSet.Count; i++)
                        {
                            // The cap is read on every iteration. A missing setting converts to 0,
                            // which breaks at once, so no device is synced in this pass.
                            if (j >= Convert.ToInt32(ConfigurationManager.AppSettings["device.sync.amount"]))
                                break;

                            try
                            {
                                _logger.Debug("[JOB] Device [{0}] Status [{1}] User SyncStart [{2}] SyncEnd [{3}]", remotePrintInfoSet[i].DeviceHostReference, remotePrintInfoSet[i].Status, remotePrintInfoSet[i].LastUserSyncStart, remotePrintInfoSet[i].LastUserSyncEnd);

                                // A device is due once its last sync end is older than the polling
                                // interval. With a 60-second interval and an end of 10:00:00, it
                                // is not due at 10:00:30 but is due at 10:01:01.
                                if (remotePrintInfoSet[i].LastUserSyncEnd < DateTime.UtcNow.AddSeconds(-pollingInterval))
                                {
                                    _logger.Info("[JOB] Syncing jobs from device [{0}]", remotePrintInfoSet[i].DeviceHostReference);

                                    // Processing and the start time are saved before any work, so
                                    // the stored state shows a sync in progress.
                                    remotePrintInfoSet[i].Status = PARemotePrintSyncStatus.Processing;
                                    remotePrintInfoSet[i].LastUserSyncStart = DateTime.UtcNow;

                                    await _remotePrintService.Save(remotePrintInfoSet[i]);

                                    var userModels = _remotePrintService.ConvertRemotePrintToResponseModels(remotePrintInfoSet[i]);

                                    // A device with nothing to send is returned to Idle with a
                                    // fresh end time. The continue skips j++, so it does not count
                                    // against the cap.
                                    if (!userModels.Any())
                                    {
                                        _logger.Debug("[JOB] No more data for device [{0}]", remotePrintInfoSet[i].DeviceHostReference);

                                        remotePrintInfoSet[i].Status = PARemotePrintSyncStatus.Idle;
                                        remotePrintInfoSet[i].LastUserSyncEnd = DateTime.UtcNow;

                                        await _remotePrintService.Save(remotePrintInfoSet[i]);

                                        continue;
                                    }

                                    var syncresult = await _remotePrintService.Sync(userModels);

                                    _logger.Debug("[JOB] Received data for device [{0}], count [{1}]", remotePrintInfoSet[i].DeviceHostReference, userModels.Count());

                                    // Status and end time are saved before UpdateJobs runs, so the
                                    // device is already Idle if updating the jobs throws.
                                    remotePrintInfoSet[i].Status = PARemotePrintSyncStatus.Idle;
                                    remotePrintInfoSet[i].LastUserSyncEnd = DateTime.UtcNow;

                                    await _remotePrintService.Save(remotePrintInfoSet[i]);

                                    _remotePrintService.UpdateJobs(remotePrintInfoSet[i], syncresult.Result.Jobs);
                                }

                                // Reached both for synced devices and for devices that were not
                                // yet due. For example, with a cap of 2, a device that is not due
                                // followed by one that is synced stops the loop before the third
                                // device.
                                j++;
                            }
                            catch (Exception ex)
                            {
                                // On failure the device is reset to Idle and saved so it is not
                                // left marked Processing. An exception from this Save escapes to
                                // the outer catch and ends the whole loop.
                                HandleException(ex, string.Empty);

                                remotePrintInfoSet[i].Status = PARemotePrintSyncStatus.Idle;

                                await _remotePrintService.Save(remotePrintInfoSet[i]);

                                continue;
                            }
                        }
                    }
                    else
                    {
                        // An unlicensed state retries after a fixed 30 seconds instead of the
                        // configured interval. It also skips both passes and the normal delay.
                        _logger.Debug("License not validated, retry in 30 seconds");

                        await Task.Delay(30000, token);

                        continue;
                    }

                    // Here the same sync.interval value is passed to Task.Delay as seconds.
                    await Task.Delay(TimeSpan.FromSeconds(Convert.ToInt32(ConfigurationManager.AppSettings["sync.interval"])), token);
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes a pass, including cancellation during a delay, is
                // logged here and ends the pipeline.
                HandleException(ex, string.Empty);
            }
            finally
            {
                _waitEvent.Set();
            }
        }

        /// <summary>Validates License</summary>
        /// <returns>true or false</returns>
        async Task<bool> ValidateLicence()
        {
            // Only the Unlicensed state returns false. Every other licence state lets the passes
            // run.
            var result = await LicenseManager.ValidateFeatureAccess(FeatureCheckListed.RemotePrintIntegration);

            _logger.Info("Remote print integration license state [{0}]", result.LicenseState);

            if (result.LicenseState == PALicenseState.Unlicensed)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Logs the message and then the exception, each on its own line. Callers pass an empty
        /// message, so the first entry holds only the line break.
        /// </summary>
        private void HandleException(Exception ex, string message)
        {
            _logger.Error("{0}{1}", Environment.NewLine, message);

            _logger.Error("{0}{1}", Environment.NewLine, ex);
        }

        /// <summary>
        /// Runs once before the type is first used, so the static logger is ready before Start or
        /// any instance method logs.
        /// </summary>
        static RemotePrintProcessor()
        {
            _logger = LogManager.GetCurrentClassLogger();
        }
    }
}
