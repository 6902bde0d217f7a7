/*
 * Receives Google print notifications and submits pending documents from a server job to a Google
 * print queue. Start and JobsAvailable each launch background work guarded by shared fields:
 * cancelTask is the one cancellation source that Start, RunBackgroundPolling and Stop all use, and
 * controlTask holds the long-running poller task. ProcessServerJob walks a job's documents, picks
 * the target queue from the static GoogleAPIService.Queues list, and starts one print task per
 * DocId. It records each task in activeTasks so the same document is not submitted twice.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using NLog;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

// ReSharper disable AccessToModifiedClosure

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    public partial class GoogleProcessor : IGoogleNotificationHandler
    {
        /// <summary>
        /// Maps a document's DocId to its print task. ProcessServerJob checks it before starting a
        /// job, and the code here only adds entries, never removes them.
        /// </summary>
        Dictionary<int, Task> activeTasks = new Dictionary<int, Task>();
        GoogleNotifier messageConnection;
        string serverName;
        /// <summary>
        /// Shared by Start, RunBackgroundPolling and Stop. RunBackgroundPolling replaces it with a
        /// new source, so Stop cancels whichever source was created last.
        /// </summary>
        System.Threading.CancellationTokenSource cancelTask;
        /// <summary>
        /// Set by RunBackgroundPolling, and while it is non-null no further poller is started.
        /// </summary>
        Task controlTask;
        IQueueService queueService;
        IGoogleAPIService googleService;
        static ILogger nlog = LogManager.GetCurrentClassLogger();
        ISettingsRetrieveService settingsRetrieveService;

        #region No DI Constructor
        /// <summary>
        /// Builds its own services, creating QueueService with true as its argument, for callers
        /// that do not inject dependencies.
        /// </summary>
        public GoogleProcessor(string serverName)
        {
            //only used if DI is not applicable
            queueService = new QueueService(true);
            googleService = new GoogleAPIService();
            settingsRetrieveService = new SettingsRetrieveService();
            this.serverName = serverName;
        }
        public GoogleProcessor(string serverName, IQueueService queueService, IGoogleAPIService googleService, ISettingsRetrieveService settingsService)
        {
            //used when DI is applicable
            this.queueService = queueService;
            this.googleService = googleService;
            this.settingsRetrieveService = settingsService;
            
            this.serverName = serverName;
        }
        #endregion

        public void Start()
        {
            // Only the first call creates the source and runs Task2. A later call, or a call after
            // RunBackgroundPolling has already created cancelTask, does nothing.
            if (cancelTask == null)
            {
                cancelTask = new System.Threading.CancellationTokenSource();
                var token = cancelTask.Token;
                Task2(token);
            }

            return;
        }

        public void Stop() {
            // StopBackgroundPolling cancels only while the poller is still running. The Cancel
            // that follows runs either way, and cancelling an already cancelled source has no
            // further effect.
            this.StopBackgroundPolling();
            this.cancelTask?.Cancel();
            return;
        }

        public void JobsAvailable(string printerId)
        {
            
            // The printerId is not passed on, so any notification just makes sure the background
            // poller is running, with a tick-count index.
            RunBackgroundPolling(null);
            return;
        }

        private void StopBackgroundPolling()
        {
            if (this.controlTask != null)
            {
                if (!this.controlTask.IsCompleted)
                {
                    nlog.Debug("Background polling stopped.");
                    this.cancelTask.Cancel();
                }
            }
        }
        private void RunBackgroundPolling(string index = null)
        {
            // A null or "Startup" index becomes the current Environment.TickCount as text; for
            // example, 52000 milliseconds since system start gives "52000".
            if (index == null || index == "Startup") { index = Environment.TickCount.ToString(); }

            if (this.controlTask == null)
            {
                nlog.Debug("Background polling loop starting...");
                this.cancelTask = new System.Threading.CancellationTokenSource();

                // LongRunning asks the default scheduler for a dedicated thread. The token passed
                // here only keeps the task from starting if it is cancelled before the task runs.
                this.controlTask = Task.Factory.StartNew(() => this.BackgroundPoller(index), this.cancelTask.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            }
            return;
        }

        /// <summary>
        /// Launches the process for a new job (in the form of a network packet from the server) asynchronously, 
        /// so as not to interrupt the calling thread.
        /// </summary>
        /// <param name="job">The network packet passed from the server</param>
        private void ProcessServerJob(ApiServer info, MobileQueue job)
        {
            // Each document is handled on its own, and a continue in the branches below skips only
            // the current document.
            foreach (var doc in job.Documents)
            {
                // Only "pending" documents are submitted. "deleting" and any other status are left
                // as they are.
                switch (doc.Organization_GooglePrintingStatus)
                {
                    case "pending":
                        {
                            // With exactly one configured queue, that queue is used and
                            // PrintedQueueName is ignored. Zero or several queues fall through to
                            // the name lookup below.
                            if (GoogleAPIService.Queues.Count == 1)
                            {
                                var activeQueue = GoogleAPIService.Queues.FirstOrDefault();
                                //get the active queue
                                if (activeQueue == null)
                                {
                                    // Reached only when the single entry in Queues is itself null.
                                    throw new ArgumentNullException(nameof(activeQueue), "GoogleSettings was null");
                                }

                                if (activeQueue.Enabled == false)
                                {
                                    nlog.Debug("ProcessServerJob({0}) - (Queue is Disabled)", Thread.CurrentThread.ManagedThreadId);
                                    continue;
                                }
                                if (string.IsNullOrEmpty(activeQueue.printer.id))
                                {
                                    nlog.Debug("ProcessServerJob({0}) - (Queue is Empty or does not contain a valid id property)", Thread.CurrentThread.ManagedThreadId);
                                    continue;
                                }

                                nlog.Info("G-Suite - Submitting print job: Document ID: {0}", doc.Organization_GoogleCloudPrint_DocId);

                                // The task is started only after the duplicate check, so a document
                                // that already has a task is not submitted again.
                                if (this.activeTasks.ContainsKey(doc.DocId) == false)
                                {
                                    var task = this.StartPrintJobForDocumentAsync(activeQueue.printer, doc, job.Filename);
                                    this.activeTasks.Add(doc.DocId, task);
                                    nlog.Debug("ProcessServerJob({0}) - Added Task to ActiveTasks", Thread.CurrentThread.ManagedThreadId);
                                }
                            }
                            else
                            {
                                // With zero or several queues the job must name its queue. A
                                // missing name, or a name that matches no queue, logs a warning
                                // and submits nothing for this document.
                                if (job.PrintedQueueName != null && job.PrintedQueueName.Length > 0)
                                {
                                    // The match is on the exact, case-sensitive name, and if
                                    // several queues share that name the first one is used.
                                    var queue = GoogleAPIService.Queues.FirstOrDefault(t => t.name == job.PrintedQueueName);
                                    if (queue == null)
                                    {
                                        nlog.Warn("No queue named {0} was found. Unable to determine target accounts.", job.PrintedQueueName);
                                        continue;
                                    }
                                    // Same DocId guard as the single-queue branch, so a document
                                    // already in activeTasks is not printed again.
                                    if (this.activeTasks.ContainsKey(doc.DocId) == false)
                                    {
                                        var task = StartPrintJobForDocumentAsync(queue.printer, doc, job.Filename);
                                        this.activeTasks.Add(doc.DocId, task);
                                    }
                                }
                                else
                                {
                                    nlog.Warn("Encountered a job coming from a group with multiple queues and no queue name was specified. Unable to determine target accounts.");
                                }
                            }

                            break;
                        }
                    case "deleting":
                        {
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }
    }
}
