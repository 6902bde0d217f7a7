using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using Queue = BrareTra.RALNOTEC.Models.Queue;

namespace BrareTra.RALNOTEC.SpoolMonitor
{
    /// <summary>
    /// The spool monitor's work on a job it found: it holds (pauses) a newly queued job and hands it
    /// to the spool job handler, which runs the job through the rules and the desktop client and
    /// then prints, holds or cancels it.
    /// </summary>
    public partial class SpoolJobMonitor
    {
        private SpoolJobHandler spoolJobHandler;

        static SpoolJobMonitor()
        {
            logger = LogManager.GetCurrentClassLogger();
            lockObject = new object();
        }

        /// <summary>
        /// The monitor of this print server's queues, on the program's data services.
        /// </summary>
        public static SpoolJobMonitor ForServer(string serverName)
        {
            return new SpoolJobMonitor(serverName, new QueueService(), new UserService(), new SettingsRetrieveService(), new SecureService(),
                new Secure.ReleaseService(), new ApiServerService(), new JobService(), new PrinterService(), new ClientServices.WebApiServiceFactory());
        }

        private SpoolJobHandler JobHandler
        {
            get
            {
                lock (lockObject)
                {
                    return this.spoolJobHandler ?? (this.spoolJobHandler = new SpoolJobHandler(this.serverName, this.jobService,
                        this.serverService, this.printerService, this.queueService, this.userService, this.settingsService,
                        this.secureService, this.releaseService, this.webApiFactory));
                }
            }
        }

        /// <summary>
        /// Holds a newly queued job in the spooler; true when this monitor paused it.
        /// </summary>
        private async Task<bool> PauseJob(SpoolJobInfo jobInfo, SemaphoreSlim pauseLock)
        {
            await pauseLock.WaitAsync().ConfigureAwait(false);
            try
            {
                bool paused = PrintSpooler.PauseJob(jobInfo.QueueName, jobInfo.JobID);
                await this.TryPauseJob(jobInfo, pauseLock, paused).ConfigureAwait(false);
                return paused;
            }
            finally
            {
                pauseLock.Release();
            }
        }

        /// <summary>
        /// Hands a job to the spool job handler on a task of its own, once per job at a time.
        /// </summary>
        private void CreateSpoolMonitorThread(ApiServer apiServer, SpoolJobInfo jobInfo, bool wePaused, SemaphoreSlim pauseLock)
        {
            if (!wePaused)
                return;
            var elapsed = DateTime.UtcNow.MillisecondsSpan(jobInfo.SubmittedDateTime);
            this.CheckPausedJob(jobInfo.JobID, jobInfo, apiServer, null, null, wePaused, jobInfo.QueueName, elapsed);
        }

        /// <summary>
        /// A held job of one of the monitored queues goes to the spool job handler, unless it is
        /// already being handled.
        /// </summary>
        internal void CheckPausedJob(uint jobId, SpoolJobInfo jobInfo, ApiServer apiServer, object propMgrV2, SemaphoreSlim pauseLock,
            bool wePaused, string queueName, double elapsed)
        {
            Queue queue;
            if (!this.queuesByName.TryGetValue(queueName, out queue))
                return;

            var handled = new TaskCompletionSource<bool>();
            if (!this.runningJobs.TryAdd(jobId, handled.Task))
                return;
            // a job seen held on an earlier look at the spooler may have been handled since
            if (!PrintSpooler.FindJobsForPrinter(queueName).Any(j => j.JobID == jobId))
            {
                this.runningJobs.TryRemove(jobId, out _);
                return;
            }

            logger.Debug($"Spool job {jobId} on {queueName} held for {elapsed:0} ms goes to its handler.");
            Task.Run(async () =>
            {
                try
                {
                    handled.SetResult(await this.JobHandler.HandleJobAsync(apiServer, queue, jobInfo).ConfigureAwait(false));
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"Spool job {jobId} on {queueName}");
                    handled.SetResult(false);
                }
                finally
                {
                    Task removed;
                    this.runningJobs.TryRemove(jobId, out removed);
                }
            });
        }

        /// <summary>
        /// A job the system already recorded (local status 309) is let go to print as it is.
        /// </summary>
        private void SendJobToSystem(uint jobId, ApiServer apiServer, string queueName)
        {
            foreach (var queue in this.queuesByName.Values.Where(q => queueName == null || q.Name == queueName))
                if (PrintSpooler.ResumeJob(queue.Name, jobId))
                    logger.Info($"Spool job {jobId} on {queue.Name} sent on to print.");
        }

        /// <summary>
        /// Checks the held jobs of the monitored queues (a spooler call for a job).
        /// </summary>
        private void CheckJobs()
        {
            ApiServer apiServer = this.serverService.GetApiServerByName(this.serverName);
            foreach (var queue in this.queuesByName.Values.ToList())
                foreach (var jobInfo in PrintSpooler.FindJobsForPrinter(queue.Name).Where(j => (j.Status & JobStatus.Paused) == JobStatus.Paused))
                    this.CheckPausedJob(jobInfo.JobID, jobInfo, apiServer, null, null, true, jobInfo.QueueName,
                        DateTime.UtcNow.MillisecondsSpan(jobInfo.SubmittedDateTime));
        }
    }

    internal static class DateTimeSpanExtensions
    {
        /// <summary>
        /// The milliseconds from since to this time.
        /// </summary>
        public static double MillisecondsSpan(this DateTime now, DateTime since)
        {
            return (now - since).TotalMilliseconds;
        }
    }
}
