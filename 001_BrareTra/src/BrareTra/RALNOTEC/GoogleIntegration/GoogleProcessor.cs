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
        /// Reads the Google settings through the settings service (as the injected constructor's
        /// callers do) and logs an error if the integration is not set up.
        /// </summary>
        public GoogleProcessor(string serverName) {
            //Validate the Google settings
            settingService = new SettingsRetrieveService();
            GoogleSettings ps = settingService.GetGoogleSettings();
            // No stored settings, no proxy id or no user token: not configured.
            if (ps == null || string.IsNullOrEmpty(ps.ProxyId) || ps.UserToken == null || !ps.UserToken.IsValid()) {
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
            // Without a token the loop is never started.
            if (googleToken == null) {
                _logger.Log(LogLevel.Error, $"Unable to obtain Google token. Please contact BrareTra support. ");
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
        }

        #endregion Public Functions


        #region  Private Functions

        /// <summary>
        /// Polling function.
        /// </summary>
        private void UsePolling() {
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
