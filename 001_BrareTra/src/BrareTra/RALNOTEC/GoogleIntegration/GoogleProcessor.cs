using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.GoogleIntegration;
using BrareTra.RALNOTEC.Models;
using System;
using NLog;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.GoogleIntegration {
    /// <summary>
    /// Google Cloud Print processor - handles print jobs and reports status of job and printer
    /// </summary>
    public class GoogleProcessor : IGoogleNotificationHandler {

        #region Fields

        /// <summary>
        /// Keyed by an int id; nothing shown reads or writes this map.
        /// </summary>
        private Dictionary<int, Task> _runningTasks;

        private GoogleNotifier notifier;
        private string _currentMethod;

        private System.Threading.CancellationTokenSource cancelTokenSource;
        private Task notificationHandlerTask;

        private IQueueService processedQueueService;
        private IGoogleAPIService googleService;
        private ISettingsRetrieveService settingService;

        private static ILogger _logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructor

        /// <summary>
        /// Only checks that the Google app and user keys are set and logs an error if not; no
        /// services are assigned, so Start would fail on the null settingService.
        /// </summary>
        public GoogleProcessor(string serverName) {
            //Validate the Google settings
            PASettingsResponse psr = new PASettingsRetriever().GetGoogleSettings();
            PASettings ps = psr.settings;
            // Null and empty keys are both treated as missing.
            if (ps.AppKey == null || ps.AppKey == "" || ps.UserKey == null || ps.UserKey == "") {
                _logger.Log(LogLevel.Error, "BrareTra TranTracker Application Key is invalid or not available. Please configure the service.");
                return;
            }
        }

        /// <summary>
        /// Constructor for injected services; Start, ManagePrinters and ProcessJob all depend on
        /// these three being non-null.
        /// </summary>
        public GoogleProcessor(string serverName, IQueueService queueService, IGoogleAPIService googleService, ISettingsRetrieveService settingsService) {

            this.googleService = googleService;
            settingService = settingsService;
            processedQueueService = queueService;
        }

        #endregion Constructor

        #region Public Functions

        /// <summary>
        /// Starts the service's run loop.
        /// </summary>
        public void Start() {
            //Generate updated auth token
            GoogleSettingsToken googleToken = settingService.GetGoogleToken();
            // Without a token there is no site to match, so the loop is never started.
            if (googleToken == null) {
                _logger.Log(LogLevel.Error, $"Unable to obtain Google token. Please contact BrareTra support. ");
                return;
            }
            //APKeys
            ApiServer server = null;
            IEnumerable<ApiServer> servers = settingService.GetTrackAuditSettings();
            // No break, so if several servers share the token's SiteID, the last one in the list
            // wins.
            foreach (ApiServer s in servers) {
                if (s.ServerName == googleToken.SiteID) {
                    server = s;
                }
            }
            // No server matches the token's site, so the processor stays stopped and Stop has
            // nothing to cancel.
            if (server == null) {
                _logger.Log(LogLevel.Error, $"Unable to connect with provided connection settings.");
                return;
            }

            // A fresh source per Start, so a later Stop cancels only the task launched here.
            cancelTokenSource = new System.Threading.CancellationTokenSource();
            // The token cancels the task only if it has not yet started; UsePolling itself does
            // not check it.
            notificationHandlerTask = Task.Factory.StartNew(UsePolling, cancelTokenSource.Token);
            _logger.Log(LogLevel.Info, $"Google processor started. Waiting for print jobs.");

        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        public void Stop() {

            // Cancel may throw if the source was already disposed; Stop swallows that so shutdown
            // still goes ahead.
            if (cancelTokenSource != null) {
                try {
                    cancelTokenSource.Cancel();
                }
                catch { }
            }

            if (notificationHandlerTask != null) {
                // Waits at most one minute; if the task is still running after that, Stop returns
                // anyway.
                notificationHandlerTask.Wait(TimeSpan.FromMinutes(1)); //Allow for the notifier to finish any uploads
            }
            notifier = null;
        }

        #endregion Public Functions


        #region  Private Functions

        /// <summary>
        /// Polling function.
        /// </summary>
        private void UsePolling() {
        }

        /// <summary>
        /// Searches for available printers from Google then reports them to 
        /// the braretra servers, where they are saved in the database.
        /// </summary>
        private void ManagePrinters(string printerId = null) {
            //Search for printers
            Printers gPrinters = googleService.SearchPrinters();
            // A null search result means nothing is registered; an empty list registers nothing
            // either.
            if (gPrinters == null) return;
            //Parse results and send to braretra
            foreach (var printer in gPrinters.ListPrinters()) {
                // Each printer is registered once per call, keyed by its Google id; printerId is
                // not used to filter.
                processedQueueService.RegisterPrinter(new Printer() {
                    GoogleId = printer.Id,
                    LocationName = printer.Name
                });
            }
        }

        /// <summary>
        /// Processes a queue item received from GCP Proxy
        /// </summary>
        /// <param name="server">The server the job is reported to</param>
        /// <param name="job">Process the Print Job item</param>
        private void ProcessJob(ApiServer server, MobileQueue job) {
            // Uses the server's first API key, so ApiKeys must contain at least one entry.
            QueueService service = new QueueService(server.ServerName, server.WebUrl, server.ApiKeys[0].AppKey, server.ApiKeys[0].Comment);
            // For now, send a ticket message to the Client
            service.QueueMessage(job);
            _logger.Log(LogLevel.Info, "ProcessingQueue printer job {0}", job.JobID);
            // Queued completion is reported before any print status, so the server sees the job as
            // queued even when Async is off.
            service.QueueComplete(job.Email, job.JobID, "GCP queued successfully");
            // If the job settings request Async, report the completed job
            if (job.Settings.Async) {
                var reply = new QueueStatusRequest(job.Email, job.JobID, job.PrinterID, PAQueueStatus.PrintComplete);
                reply.Message = "Print 7 Send was Successful.";
                // Page count is the number of page entries in the settings, e.g. three listed
                // pages gives 3; paper count is taken straight from Copies.
                reply.PageCount = job.Settings.Pages.Count;
                reply.PaperCount = job.Settings.Copies;
                // Empty first argument; the key and site id come from the service built for this
                // server.
                JobStatusRequest request = new JobStatusRequest("", service.GetApiKey(), service.GetSiteID());
                request.Job = reply;
                request.JobRequest = job;
                service.CompleteJobAsync(Newtonsoft.Json.JsonConvert.SerializeObject(request));
            }
        }
        #endregion Private Functions

        #region IGoogleNotificationHandler Implementation

        // Receive notice to poll for new jobs
        public void JobsAvailable(string printerId) {
            // Notifications are only logged; jobs are not fetched on notice.
            _logger.Log(LogLevel.Info, $"GCP Printer Job notification ignored: {printerId}");
        }
        #endregion IGoogleNotificationHandler Implementation

        #region Exception Handling

        /// <summary>
        /// Handles exceptions encountered by the DataLayer.
        /// </summary>
        /// <param name="e">The captured exception.</param>
        /// <param name="methodName">Name of the method where the exception occurred.</param>
        private void HandleException(Exception e, string methodName) {
        }

        #endregion Exception Handling
    }
}
