using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using NLog;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DesktopClientCommunication;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using Queue = BrareTra.RALNOTEC.Models.Queue;
using User = BrareTra.RALNOTEC.Models.User;

namespace BrareTra.RALNOTEC.SpoolMonitor
{
    /// <summary>
    /// Handles a job the spool monitor holds in a queue: the track job handler runs it through the
    /// rules (with the user at the desktop client) and records it; a secure queue's job then goes to
    /// the secure job handler, which keeps it for release. A job that goes on prints (or, held for
    /// release, leaves the queue); one the rules cancel is cancelled.
    /// </summary>
    public class SpoolJobHandler
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private readonly string serverName;
        private readonly IJobService jobService;
        private readonly IApiServerService serverService;
        private readonly IPrinterService printerService;
        private readonly IQueueService queueService;
        private readonly IUserService userService;
        private readonly ISettingsRetrieveService settingsService;
        private readonly ISecureService secureService;
        private readonly IReleaseService releaseService;
        private readonly IWebApiServiceFactory webApiFactory;
        private readonly ConcurrentDictionary<string, bool> failedJobs = new ConcurrentDictionary<string, bool>();
        private ApiServer apiServer;
        private Queue[] queues = new Queue[0];

        public SpoolJobHandler(string serverName, IJobService jobService, IApiServerService serverService, IPrinterService printerService, IQueueService queueService)
            : this(serverName, jobService, serverService, printerService, queueService, new UserService(), new SettingsRetrieveService(),
                  new SecureService(), new BrareTra.RALNOTEC.Secure.ReleaseService(), new WebApiServiceFactory())
        {
        }

        public SpoolJobHandler(string serverName, IJobService jobService, IApiServerService serverService, IPrinterService printerService,
            IQueueService queueService, IUserService userService, ISettingsRetrieveService settingsService, ISecureService secureService,
            IReleaseService releaseService, IWebApiServiceFactory webApiFactory)
        {
            this.serverName = serverName;
            this.jobService = jobService;
            this.serverService = serverService;
            this.printerService = printerService;
            this.queueService = queueService;
            this.userService = userService;
            this.settingsService = settingsService;
            this.secureService = secureService;
            this.releaseService = releaseService;
            this.webApiFactory = webApiFactory;
        }

        /// <summary>
        /// The queues whose jobs the handler takes (PrintSpooler.AddSpooler).
        /// </summary>
        public void Watch(ApiServer apiServer, Queue[] queues)
        {
            this.apiServer = apiServer;
            this.queues = queues ?? new Queue[0];
        }

        /// <summary>
        /// Takes the held jobs of the watched queues.
        /// </summary>
        public void CheckQueues()
        {
            foreach (var queue in this.queues)
                foreach (var job in PrintSpooler.FindJobsForPrinter(queue.Name))
                    if ((job.Status & JobStatus.Paused) == JobStatus.Paused)
                        HandleJobAsync(this.apiServer, queue, job).Wait();
        }

        /// <summary>
        /// Runs one held job through its handlers; true when it was handled to the end (printed,
        /// kept for release or cancelled). A job whose handling failed is left held and not taken
        /// again.
        /// </summary>
        public async Task<bool> HandleJobAsync(ApiServer hostServer, Queue queue, SpoolJobInfo jobInfo)
        {
            string key = jobInfo.QueueName + ":" + jobInfo.JobID;
            if (this.failedJobs.ContainsKey(key))
                return false;

            logger.Info($"Handling spool job {jobInfo}");
            var desktopClient = new DesktopClientCommunicator();
            try
            {
                desktopClient.Connect(jobInfo.WorkstationName, jobInfo.UserName, 2000);

                User user = this.userService.GetByNetworkName(jobInfo.UserName);
                var authUser = new AuthenticatedUser { UserId = user?.UserId ?? 0, NetworkName = jobInfo.UserName };
                var settings = new BrareTra.RALNOTEC.ClientServices.ClientSettings();

                var trackHandler = new TrackJobHandler(this.webApiFactory, this.jobService, this.printerService);
                JobSubmission submitted = await trackHandler.ProcessJobAsync(desktopClient, settings, hostServer, queue,
                    jobInfo.SpoolFile, authUser, jobInfo).ConfigureAwait(false);

                // The track job handler records the job's cost only for a job that goes on.
                if (submitted.Cost == null)
                {
                    logger.Info($"Spool job {jobInfo.JobID} on {queue.Name} cancelled by its rules.");
                    await desktopClient.NotifyJobCancellationAsync(PAJobCancellationReason.Custom).ConfigureAwait(false);
                    return PrintSpooler.CancelJob(queue.Name, jobInfo.JobID);
                }

                if (queue.SecureJob)
                {
                    var secureHandler = new SecureJobHandler(this.secureService, this.releaseService);
                    if (!await secureHandler.ProcessJobAsync(desktopClient, hostServer, queue, authUser, jobInfo.SpoolFile, jobInfo, submitted).ConfigureAwait(false))
                        throw new InvalidOperationException("The job could not be kept for release.");
                    logger.Info($"Spool job {jobInfo.JobID} on {queue.Name} kept for release.");
                    return PrintSpooler.CancelJob(queue.Name, jobInfo.JobID);
                }

                logger.Info($"Spool job {jobInfo.JobID} on {queue.Name} recorded, printing.");
                return PrintSpooler.ResumeJob(queue.Name, jobInfo.JobID);
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"Spool job {jobInfo.JobID} on {queue.Name} left held.");
                this.failedJobs[key] = true;
                return false;
            }
            finally
            {
                desktopClient.Disconnect();
            }
        }
    }
}
