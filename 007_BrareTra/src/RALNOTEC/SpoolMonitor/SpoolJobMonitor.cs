/*
 * Polls the Windows print spooler for one named server and hands its jobs to pause, handover and
 * status checks. Start runs a background loop: each pass reloads settings, the server record and
 * the active queues, and tracks license state. It gathers spool jobs per queue and returns
 * finished local jobs to the system account. It then pauses newly spooling jobs and checks paused
 * ones until Stop cancels the loop. The loop fills queuesByName, which DrainQueue later copies to
 * attach spooler event monitors. runningJobs is keyed by spool job ID, and ProcessSpoolJob removes
 * its entry when it finishes.
 */
using Queue = BrareTra.RALNOTEC.Models.Queue;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using BrareTra.RALNOTEC.ClientServices.ApiModels;
using BrareTra.Common;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using BrareTra.RALNOTEC.ServerCommon;

namespace BrareTra.RALNOTEC.SpoolMonitor
{
    public partial class SpoolJobMonitor
    {
        /// <summary>
        /// Name of the server this monitor serves; it is used to fetch the server record, its
        /// queues and job status on every pass.
        /// </summary>
        private string serverName;
        private ApiServer hostServer;
        private IQueueService queueService;
        private IUserService userService;
        private ISecureService secureService;
        private IReleaseService releaseService;
        private IJobService jobService;
        private IPrinterService printerService;
        private ISettingsRetrieveService settingsService;
        private IWebApiServiceFactory webApiFactory;
        private IApiServerService serverService;
        /// <summary>
        /// Last Queue seen for each queue name, written on every pass of the Start loop. Entries
        /// are replaced but never removed here, so a queue that drops out of the active list keeps
        /// its old entry.
        /// </summary>
        private Dictionary<string, Queue> queuesByName;
        private static object lockObject;
        /// <summary>
        /// Time of the last licensing log line. It starts at DateTime.MinValue, so the first
        /// licensed check always finds 30 seconds or more elapsed.
        /// </summary>
        private DateTime lastReportTime;
        /// <summary>
        /// License state from the previous pass, compared with the fresh check so that gained and
        /// lost licenses are logged once, on the change.
        /// </summary>
        private bool isLicensed;
        /// <summary>
        /// Optional handle that blocks each licensed pass before jobs are paused; null means no
        /// wait.
        /// </summary>
        private EventWaitHandle waitEvent;
        /// <summary>
        /// Tasks keyed by spool job ID. CheckJob skips IDs present here, and ProcessSpoolJob
        /// removes its ID in a finally block.
        /// </summary>
        private ConcurrentDictionary<uint, Task> runningJobs;
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Holds the continuation built in Start, not the loop task itself, so waiting on it waits
        /// for the loop and its error logging.
        /// </summary>
        private Task monitorTask;
        private static ILogger logger;
        /// <summary>
        /// Static, so it is created once per process by the first Start call, using that instance's
        /// jobService and serverService.
        /// </summary>
        private static CommonHelpers commonHelpers;

        /// <summary>
        /// Sets only the name and empty collections. The service fields stay null, and Start
        /// dereferences them, so this overload alone cannot run the loop.
        /// </summary>
        public SpoolJobMonitor(string serverName)
        {
            this.serverName = serverName;

            this.queuesByName = new Dictionary<string, Queue>();
            this.runningJobs = new ConcurrentDictionary<uint, Task>();
        }

        public SpoolJobMonitor(string serverName, IQueueService queueService, IUserService userService,
            ISettingsRetrieveService settingsService, ISecureService secureService, IReleaseService releaseService,
            IApiServerService serverService, IJobService jobService, IPrinterService printerService, IWebApiServiceFactory webApiFactory)
            : this(serverName)
        {
            this.queueService = queueService;
            this.userService = userService;
            this.settingsService = settingsService;
            this.secureService = secureService;
            this.releaseService = releaseService;
            this.serverService = serverService;
            this.jobService = jobService;
            this.printerService = printerService;
            this.webApiFactory = webApiFactory;
        }

        /// <summary>
        /// Must be called after the service-taking constructor. It does not guard against a second
        /// call, which would replace cancellationTokenSource and monitorTask.
        /// </summary>
        public void Start(EventWaitHandle waitEvent)
        {
            this.waitEvent = waitEvent;

            // The helper is shared by all instances, so its server lookup runs only for the first
            // monitor started.
            if (commonHelpers == null)
            {
                commonHelpers = new CommonHelpers(this.jobService, this.serverService);
                commonHelpers.RetrieveApiServer();
            }

            this.cancellationTokenSource = new CancellationTokenSource();
            this.monitorTask = Task.Run(async () =>
            {
                while (!this.cancellationTokenSource.IsCancellationRequested)
                {
                    // The server record is reloaded every pass, so status and option changes apply
                    // on the next pass without a restart.
                    ApiServer apiServer =
                        this.serverService.GetApiServerByName(this.serverName);

                    bool? masterLic;
                    // Default poll interval of 5 seconds. A JobPollDelaySeconds value of "10"
                    // gives 10000 ms, while a missing or non-numeric value keeps 5000.
                    int delayMilliseconds = 5000;
                    string monitorStatus, queueMonitorStatus;

                    var settings = this.settingsService.RetrieveSettings(125);
                    if (settings != null)
                    {
                        int delaySeconds;
                        if (int.TryParse(settings.GetSettingValue("JobPollDelaySeconds"), out delaySeconds))
                            delayMilliseconds = delaySeconds * 1000;
                        // True only for "true" in any letter case; any other value, or a missing
                        // one, gives false.
                        masterLic = settings.GetSettingValue("MasterServerLicensed")?.ToLower() == "true";
                        monitorStatus = settings.GetSettingValue("SpoolMonitorStatus");
                        queueMonitorStatus = settings.GetSettingValue("QueueMonitorEnabled");
                    }
                    else
                    {
                        // Without settings, the pass treats monitoring as off and also as paused,
                        // and masterLic stays null, so it counts as false below.
                        masterLic = null;
                        monitorStatus = "paused";
                        queueMonitorStatus = "False";
                    }

                    // The comparison is case-sensitive and exact: only the string "False" turns
                    // monitoring off, so "false", an empty value or a missing setting all let the
                    // pass continue. A pass without this server's record waits the same way.
                    if (queueMonitorStatus == "False" || apiServer == null)
                    {
                        await Task.Delay(delayMilliseconds);
                        continue;
                    }

                    // GetValueOrDefault turns a null masterLic into false, so availability then
                    // depends only on the server's database connection status.
                    bool isDatabaseAvailable = masterLic.GetValueOrDefault() || apiServer.DatabaseConnectionStatus == ApiServerStatus.Running;

                    #region Licensing

                    // The "reporting in" heartbeat is logged at most once every 30 seconds, and
                    // only while licensed, the database is reachable and info logging is on.
                    if (isDatabaseAvailable && logger.IsInfoEnabled)
                    {
                        TimeSpan ts = DateTime.UtcNow.Subtract(this.lastReportTime);
                        if (this.isLicensed && ts.TotalSeconds >= 30)
                        {
                            logger.Info($"SpoolMonitor reporting in; server; {this.serverName}");
                            this.lastReportTime = DateTime.UtcNow;
                        }
                    }

                    // The license is checked on every pass, even while the database is
                    // unavailable.
                    bool licensed = commonHelpers.CheckLiceneseCount();
                    if (licensed)
                    {
                        // A new license is accepted only if the server also answers IsAlive;
                        // otherwise isLicensed stays false and the check repeats next pass.
                        if (!this.isLicensed && ApiServer.IsAlive(this.serverName, apiServer.ApiServerSecureKey?.ApiServerKey))
                        {
                            logger.Info($"SpoolMonitor licensed; server; {this.serverName}");
                            this.isLicensed = true;
                            this.lastReportTime = DateTime.UtcNow;
                        }
                    }
                    else if (this.isLicensed)
                    {
                        logger.Info($"SpoolMonitor license lost; server; {this.serverName}");
                        this.isLicensed = false;
                    }
                    else if (!this.isLicensed && ApiServer.IsAlive(this.serverName, apiServer.ApiServerSecureKey?.ApiServerKey))
                    {
                        logger.Info($"SpoolMonitor unlicensed; server; {this.serverName}");
                        this.lastReportTime = DateTime.UtcNow;
                    }

                    #endregion

                    // User account of this process; later, finished jobs are handed to the system
                    // account only when this is not "system".
                    string userName = Environment.UserName;

                    string spoolPath;
                    var options = apiServer.Options;
                    // With no options, the default system spool folder is used. Otherwise only the
                    // first character of the first option's SpoolFolder is kept as a drive letter,
                    // so "D:\Data" gives "D:\Windows\System32\Spool".
                    if (options == null || options.Length == 0)
                        spoolPath = @"C:\Windows\System32\Spool";
                    else
                        spoolPath = Path.Combine(options[0].SpoolFolder.Substring(0, 1) + @":\", @"Windows\System32\Spool");

                    // Get a list of active queues from the queue service.
                    IList<Queue> queues = this.queueService.GetActiveByServerName(this.serverName);

                    string printerDriver;
                    IList<SpoolJobInfo> jobInfoList = new List<SpoolJobInfo>();
                    ConcurrentBag<SpoolJobInfo> activeJobInfoList = new ConcurrentBag<SpoolJobInfo>();

                    foreach (Queue queue in queues)
                    {
                        // A queue is read from the spooler only when it belongs to this server and
                        // is secure, or its driver has PaperCut processing on or print-at-printer
                        // set. Such queues are looked up by their own name.
                        if (this.serverName.Equals(queue.ServerName, StringComparison.OrdinalIgnoreCase)
                            && (queue.SecureJob || (queue.ServerQueueDriver != null
                            && (queue.ServerQueueDriver.PaperCutProcess != PaperCutProcess.Off 
                            || queue.ServerQueueDriver.PrintatPrinter))))
                        {
                            printerDriver = queue.Name;
                        }
                        else
                        {
                            printerDriver = queue.ServerQueueDriver?.PaperCutPrinter;
                        }

                        // The same test decides whether the spooler is queried. When it fails,
                        // activeJobInfoList still holds the bag from an earlier queue, and that
                        // bag is merged again below.
                        if (this.serverName.Equals(queue.ServerName, StringComparison.OrdinalIgnoreCase)
                            && (queue.SecureJob || (queue.ServerQueueDriver != null
                            && (queue.ServerQueueDriver.PaperCutProcess != PaperCutProcess.Off
                            || queue.ServerQueueDriver.PrintatPrinter))))
                        {
                            activeJobInfoList = new ConcurrentBag<SpoolJobInfo>(PrintSpooler.FindJobsForPrinter(printerDriver));
                        }

                        foreach (JobInfoBase job in activeJobInfoList)
                        {
                            SpoolJobInfo jobInfo = (SpoolJobInfo)job;
                            // Each job is given its shadow file path from its zero-padded ID. For
                            // example, job 42 becomes "00042.Shd" in the spool folder.
                            jobInfo.FilePath = Path.Combine(spoolPath, $@"{jobInfo.JobID:00000}.Shd");
                        }

                        this.queuesByName[queue.Name] = queue;

                        // Union adds this queue's jobs to the running list using the default
                        // equality of SpoolJobInfo.
                        jobInfoList = new List<SpoolJobInfo>(jobInfoList.Union(activeJobInfoList)).ToList();
                    }

                    IList<SpoolJobInfo> currentJobInfoList = jobInfoList;

                    //filter our jobs that came from another api server
                    foreach (var jobInfo in currentJobInfoList.Where(j => !j.QueueName.StartsWith("pa:")))
                    {
                        JObj jobObj = new JObj { Obj = null };

                        // While the master API server is not running, every job is looked up
                        // locally.
                        if (!this.serverService.IsMasterApiServerRunning(
                            this.serverName, apiServer.ApiServerSecureKey?.ApiServerKey))
                        {
                            jobObj.Obj = this.printerService
                                .GetByServerNameSpoolJobIdAndLocalStatus(Environment.MachineName, jobInfo.JobID, 309);
                        }

                        var status = this.printerService.GetJobStatus(this.serverName, jobInfo.JobID);
                        // A job the printer service reports as failed or completed is looked up
                        // again, whether or not the master is running.
                        if(status == JobStatus.Failed || status == JobStatus.Completed)
                        {
                            jobObj.Obj = this.printerService
                                .GetByServerNameSpoolJobIdAndLocalStatus(Environment.MachineName, jobInfo.JobID, 309);
                        }

                        // Because & binds tighter than &&, this reads (not system & record found)
                        // && status 309. So JobStatus is read only when a record exists.
                        if (!userName.Equals("system",
                                StringComparison.CurrentCultureIgnoreCase) &
                            jobObj.Obj != null && jobObj.Obj.JobStatus == 309)
                        {
                            this.SendJobToSystem(jobInfo.JobID, apiServer, null);
                        }
                    }

                    // The pause setting is checked only after the handover step above, so finished
                    // jobs still return to the system account while the monitor is paused.
                    if (monitorStatus != null && monitorStatus.Trim().ToLower() == "paused")
                    {
                        await Task.Delay(delayMilliseconds);
                        continue;
                    }

                    // Only new jobs are paused: queue name not starting with "pa:" in any case,
                    // and events showing both queued and spooling.
                    IList<SpoolJobInfo> jobsToPause = currentJobInfoList.Where(job => !job.QueueName.StartsWith("pa:",
                        StringComparison.OrdinalIgnoreCase) && job.EventReasons.Contains(JobEvents.JobQueued)
                                                && job.EventReasons.Contains(JobEvents.Spooling)).ToList();

                    //wait until our waitevent is set before continue
                    if (licensed && this.waitEvent != null)
                        this.waitEvent.WaitOne();

                    // A new single-slot semaphore is created for each pass and shared by every
                    // pause in the pass.
                    SemaphoreSlim pauseLock = new SemaphoreSlim(1, 1);

                    #region JobsToPause

                    if (jobsToPause.Any())
                    {
                        foreach (SpoolJobInfo jobInfo in jobsToPause)
                        {
                            // Each pause is awaited before its spool monitor thread is created, so
                            // jobs in a pass are paused one at a time and in list order.
                            bool wePaused = await this.PauseJob(jobInfo, pauseLock);

                            this.CreateSpoolMonitorThread(apiServer, jobInfo, wePaused, pauseLock);
                        }
                        pauseLock.Dispose();
                    }

                    #endregion

                    #region Paused

                    // Paused jobs are taken from the same snapshot as the pause list, so jobs
                    // paused just above appear here only if their status already carried the
                    // Paused flag.
                    IList<SpoolJobInfo> pausedJobs = currentJobInfoList.Where(
                        job => (job.Status & JobStatus.Paused) == JobStatus.Paused &&
                               job.EventReasons.Contains(JobEvents.Spooling)).ToList();

                    //now we can just sleep
                    await Task.Delay(1500);

                    #endregion

                    // Paused jobs are checked only when no Utility or SemaphoreLock API server is
                    // running.
                    var isApiServerRunning = this.serverService.IsAnyApiServerRunning(ApiServerProcessType.Utility, ApiServerProcessType.SemaphoreLock);

                    #region CheckPausedItems

                    if (pausedJobs.Count > 0 && !isApiServerRunning)
                    {
                        foreach (SpoolJobInfo jobInfo in pausedJobs)
                        {
                            try
                            {
                                // Elapsed milliseconds since the job was submitted, passed on so
                                // the check can judge how long the job has been waiting.
                                var elapsed = DateTime.UtcNow.MillisecondsSpan(jobInfo.SubmittedDateTime);

                                this.CheckPausedJob(jobInfo.JobID, jobInfo, apiServer, propMgrV2: null, pauseLock: null, wePaused: true, queueName: jobInfo.QueueName, elapsed: elapsed);
                            }
                            catch (Exception ex)
                            {
                                // The catch is inside the loop, so one failing job is logged and
                                // the remaining paused jobs are still checked.
                                logger.Error(ex,
                                    "Exception in SpoolJobMonitor:NotifyNewJobs-PausedJobs");
                            }
                        }
                    }

                    #endregion


                    await Task.Delay(delayMilliseconds);

                    // currentJobInfoList is the same list object as jobInfoList, so this clear
                    // empties both before the next pass builds a new one.
                    currentJobInfoList.Clear();
                    currentJobInfoList = null;
                    pausedJobs.Clear();
                    pausedJobs = null;
                    jobsToPause.Clear();
                    jobsToPause = null;
                }
            }, this.cancellationTokenSource.Token).ContinueWith((t, s) =>
            {
                if (t.IsFaulted || t.Exception != null)
                {
                    if (t.Exception != null)
                    {
                        Exception ex = t.Exception as AggregateException;
                        if (ex != null)
                        {
                            AggregateException flatParentEx = (ex as AggregateException).Flatten();

                            IEnumerable<Exception> exes = flatParentEx.InnerExceptions;

                            // Nested AggregateExceptions are unwrapped until none remain, so each
                            // underlying exception is logged on its own.
                            while (exes.Any(exeception => exeception is AggregateException))
                            {

                                exes = exes.SelectMany<Exception, Exception>(e =>
                                {
                                    if (e is AggregateException ae)
                                        return ae.InnerExceptions;
                                    return new[] { e };
                                });
                            }

                            foreach (Exception exception in exes)
                            {
                                Win32Exception win32Ex = exception as Win32Exception;
                                if (win32Ex != null)
                                {
                                    // Native error 2 (file not found) gets an extra info line, but
                                    // the exception is still logged as an error below.
                                    if (win32Ex.NativeErrorCode == 2)
                                    {
                                        logger?.Info(
                                            "A spool job file just got deleted. No worries no need to restart the spool monitor.");
                                    }
                                }

                                logger?.Error(exception);
                            }
                        }
                    }

                    // Once the individual exceptions are logged, the top-level message is logged
                    // as well, or a fixed note if the task faulted without one.
                    logger?.Error(t.Exception == null
                        ? "Run and Continue method faulted but no additional exception was thrown."
                        : t?.Exception?.Message);
                }
            }, this.cancellationTokenSource.Token);
        }

        public void Stop()
        {
            // Only the first Stop call cancels and waits; later calls find cancellation already
            // requested and return at once.
            if (this.cancellationTokenSource != null && !this.cancellationTokenSource.IsCancellationRequested)
            {
                this.cancellationTokenSource.Cancel();

                try
                {
                    if (this.monitorTask != null && !this.monitorTask.IsCanceled && !this.monitorTask.IsCompleted)
                    {
                        // The loop sees cancellation only at the top of a pass, after its current
                        // delays or wait. This call waits up to two minutes and returns false on
                        // timeout, so Stop can return while the loop is still running.
                        this.monitorTask.Wait(TimeSpan.FromMinutes(2));
                    }
                }
                catch (Exception ex)
                {
                    // Cancellation-related failures are ignored, and any other exception from
                    // waiting is logged by message only.
                    if (!(ex.InnerException is TaskCanceledException))
                        logger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Looks up the job on its queue and, if found, runs the unlocked pause path. The finally
        /// block removes the job's runningJobs entry on success, failure or not found, so CheckJob
        /// can act on that ID again.
        /// </summary>
        private async Task ProcessSpoolJob(ApiServer hostServer, Queue queue, uint spoolJobId, string queueName)
        {
            try
            {
                SpoolJobInfo jobInfo = this.FindSpoolJob(queueName, spoolJobId);
                if (jobInfo != null)
                {
                    await this.TryPauseJob(jobInfo, null, false).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            finally
            {
                Task removedTask;
                this.runningJobs.TryRemove(spoolJobId, out removedTask);
            }
        }

        /// <summary>
        /// Logs the executing assembly's name and file version details. Any failure logs one error
        /// naming the application base directory.
        /// </summary>
        private void LogApplicationVersion()
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                var infos = FileVersionInfo.GetVersionInfo(assembly.Location);

                logger.Info($"{assembly.GetName().Name}: ProductVersion = {infos.ProductVersion}, File Version = {infos.FileVersion}, File Description = {infos.FileDescription}");
            }
            catch (Exception)
            {
                logger.Error($"Failed to retrieve the {AppDomain.CurrentDomain.BaseDirectory} assembly version.");
            }
        }

        private void LogDependencyVersion()
        {
            // The DLL name is "System." plus the application domain's friendly name. It is looked
            // up relative to the current working directory.
            string name = "System." + AppDomain.CurrentDomain.FriendlyName;
            var existed = false;
            FileInfo file = new FileInfo($"{name}.dll");

            if (file.Exists)
            {
                var infos = FileVersionInfo.GetVersionInfo($"{name}.dll");

                logger.Info($"{name}: ProductVersion = {infos.ProductVersion}, File Version = {infos.FileVersion}, File Description = {infos.FileDescription}");

                existed = true;
            }
            else
            {
                try
                {
                    // When the DLL file is absent, a COM type registered under the same ProgID is
                    // tried. GetTypeFromProgID returns null for an unknown ProgID, and reading
                    // Assembly then throws, so the result is "not found".
                    var type = Type.GetTypeFromProgID(name);
                    var infos = FileVersionInfo.GetVersionInfo(type.Assembly.Location);

                    logger.Info($"{name}: ProductVersion = {infos.ProductVersion}, File Version = {infos.FileVersion}, File Description = {infos.FileDescription}");

                    existed = true;
                }
                catch (Exception)
                {
                    existed = false;
                }
            }

            if (!existed)
            {
                logger.Info($"{name}: Dependency not found.");
            }
        }

        private void LogNpgsqlVersion()
        {
            try
            {
                string name = "Npgsql";
                // A relative path is resolved against the working directory; a missing file
                // throws, and the catch below logs it as an error.
                var infos = FileVersionInfo.GetVersionInfo($"{name}.dll");

                logger.Info($"{name}: ProductVersion = {infos.ProductVersion}, File Version = {infos.FileVersion}, File Description = {infos.FileDescription}");
            }
            catch (Exception)
            {
                logger.Error("Failed to retrieve the Npgsql.dll assembly version.");
            }
        }

        /// <summary>
        /// Logs version information and waits for this server's record. It then marks the monitor
        /// Initializing and Running, and attaches spooler event monitors to the queues cached so
        /// far.
        /// </summary>
        private async Task DrainQueue()
        {
            try
            {
                this.LogApplicationVersion();
                this.LogDependencyVersion();
                this.LogNpgsqlVersion();

                ApiServer apiServer = this.serverService.GetApiServerByName(this.serverName);

                logger.Info("Print service monitor has started.");

                SpoolJobHandler spoolJobHandler = new SpoolJobHandler(this.serverName, this.jobService, this.serverService, this.printerService, this.queueService);

                await Task.Delay(3000).ConfigureAwait(false);

                // Polls every 5 seconds with no limit and no cancellation check, so this method
                // does not proceed until the server record exists.
                while (apiServer == null)
                {
                    await Task.Delay(5000).ConfigureAwait(false);
                    apiServer = this.serverService.GetApiServerByName(this.serverName);
                }

                // The status moves to Running one second after Initializing, and only if setting
                // Initializing succeeded.
                if (this.serverService.SetMonitorStatus(this.serverName, "Initializing", apiServer))
                {
                    await Task.Delay(1000).ConfigureAwait(false);
                    this.serverService.SetMonitorStatus(this.serverName, "Running", apiServer);
                }

                // Copies the cached queues as they are now; only queues already seen by a pass of
                // the Start loop get monitors.
                Queue[] queues = new Queue[this.queuesByName.Count];
                this.queuesByName.Values.CopyTo(queues, 0);

                PrintSpooler.AddSpooler(this.queueService, this.settingsService, apiServer, spoolJobHandler, queues);

                // Check the queues directly after attaching the print spooler event monitors.
                spoolJobHandler.CheckQueues();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Logs the job's details unless its document name ends with the local spool file marker.
        /// With a lock given it returns at once. Without one it runs CheckJobs on the thread pool
        /// and awaits it. It returns true on every path.
        /// </summary>
        private async Task<bool> TryPauseJob(SpoolJobInfo jobInfo, SemaphoreSlim pauseLock, bool wePaused)
        {
            if (!jobInfo.Document.EndsWith("(FROM LOCAL COMPUTER SPOOL FILE)"))
                logger.Info(@"QueueName = {0}, JobID = {1}, Name = {2}, Status = {3}, Time = {4},
EventReasons = {5}, StatusMessage = {6}, XMLDescription = {7}, UserName = {8}, WorkstationName = {9},
Printer = {10}", jobInfo.QueueName, jobInfo.JobID, jobInfo.Document, jobInfo.Status, jobInfo.SubmittedDateTime,
jobInfo.GetEventMessages("\r\n"), jobInfo.StatusMessage, jobInfo.XmlDescription, jobInfo.UserName,
                    jobInfo.WorkstationName, jobInfo.Printer);

            if (pauseLock != null)
                return true;

            await Task.Factory.StartNew((() =>
            {
                // queue a CHECK JOB
                CheckJobs();
            })).ConfigureAwait(false);

            return true;
        }

        /// <summary>
        /// Returns false for an empty queue name, a job or queue that cannot be found, or a job ID
        /// already in runningJobs.
        /// </summary>
        private bool CheckJob(uint jobID, [MarshalAs(UnmanagedType.LPWStr)]string queueName)
        {
            if (string.IsNullOrEmpty(queueName))
                return false;

            SpoolJobInfo job = this.FindSpoolJob(queueName, jobID);
            if (job == null)
                return false;

            Queue queue = this.queueService.GetByServerNameAndQueueName(this.serverName, queueName);

            if (queue == null)
                return false;

            Task runningTask;

            if (!this.runningJobs.TryGetValue(jobID, out runningTask))
            {
                var retryCount = 0;
                var result = false;

                // result becomes true on the first pass, so the body runs once. TryPauseJob is not
                // awaited, so true is returned before the pause work finishes.
                while (retryCount < 3 && !result)
                {
                    this.TryPauseJob(job, null, false);

                    result = true;
                    retryCount++;
                }

                return result;
            }

            return false;
        }

        /// <summary>
        /// Returns null for job ID 0 or when the spool queue has no matching job. Otherwise it
        /// reads the full job details for the queue and returns the entry with that ID.
        /// </summary>
        private SpoolJobInfo FindSpoolJob(string queueName, uint jobID)
        {
            SpoolJobInfo returnValue = null;

            if (jobID > 0)
            {
                // The spool list is disposable and is released by the using block, even when the
                // lookup throws.
                using (SpoolList spools = PrintSpooler.GetSpoolQueue(queueName))
                {
                    SpoolJob spoolJob = spools.Select(jobID);

                    if (spoolJob != null)
                    {

                        if (spoolJob.JobId == jobID)
                        {
                            IList<SpoolJobInfo> jobInfos = PrintSpooler.FindJobsForPrinter(queueName);
                            returnValue = jobInfos.FirstOrDefault(spool => spool.JobID == jobID);
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// True only when the name equals the default downlevel name in any case and the job is one
        /// page, color and double-sided. For example, ("remote downlevel document", 1, true, true)
        /// gives true, and two pages gives false.
        /// </summary>
        private bool IsDownlevelDocument(string jobName, int totalPages, bool isColor, bool isDoublesided)
        {
            const string defaultName = "Remote Downlevel Document";

            return (jobName.Equals(defaultName, StringComparison.OrdinalIgnoreCase) && totalPages == 1 && isColor && isDoublesided);
        }
    }
}
