using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Secure;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.PerformanceMetrics;

namespace BrareTra.RALNOTEC.ReleaseProcessor
{
    /// <summary>
    /// Provides methods for initiating and stopping the assignment of release jobs to processing servers.
    /// </summary>
    public partial class Releaser
    {
        /// <summary>
        /// Interface that provides methods for updating job status.
        /// </summary>
        private IReleaseService _releaseService;
        /// <summary>
        /// Interface that provides methods for accessing the print queue service.
        /// </summary>
        private IQueueService _queueService;
        /// <summary>
        /// Interface that provides methods for creating IWebApiService objects.
        /// </summary>
        private IWebApiServiceFactory _webApiFactory;
        /// <summary>
        /// Interface that provides methods for loggingn performance metrics to PA DB.
        /// </summary>
        private IPAPerformanceMetricsWriter _perfWriter;

        /// <summary>
        /// Defines the interval at which this class will check with the database.
        /// </summary>
        private string TaskRunSchedule;
        /// <summary>
        /// Provides a mechanism for terminating the processing 
        /// of jobs when the service is asked to stop.
        /// </summary>
        private CancellationTokenSource _cancellation;
        /// <summary>
        /// A buffer used to hold the jobs that need to be assigned to job processors.
        /// </summary>
        private List<ReleaseJob> _jobsToAssign;
        /// <summary>
        /// Provides an interface for writing log entries to the configured target(s).
        /// </summary>
        private Logger _log;
        /// <summary>
        /// Keeps track of the date when stale ongoing jobs diagnostic was last logged
        /// </summary>
        private DateTime _staleJobLogDateTime;
        /// <summary>
        /// A thread-safe collection that maps job id to the tracking tasks object.  
        /// When a job completes, its associated task is removed from this collection.
        /// </summary>
        private ConcurrentDictionary<Int64, Task> _tasks;
        /// <summary>
        /// A thread-safe collection that maps job id to an instrumentation counter object
        /// indicating the number of errors encountered while processing the release job.
        /// When a job completes, its associated entry is removed from this collection.
        /// </summary>
        private ConcurrentDictionary<Int64, int> _errorsPerJob;
        /// <summary>
        /// Global counter used by the Releaser Service to provide unique values 
        /// when adding entries to the _tasks and _errorsPerJob collections.
        /// </summary>
        private static Int64 _jobPartCounter = 0; //Incrementing job "part" by 1 for each job sent for rendering.
        /// <summary>
        /// Provides a mechanism for initiating the processing 
        /// of jobs when the service is asked to start.
        /// </summary>
        private EventWaitHandle _waitEvent;
        /// <summary>
        /// A boolean value that indicates whether or not to take server properties into account 
        /// when determining whether or not it will accept another job.
        /// </summary>
        private bool bUseServerProps;
        /// <summary>
        /// The server whose release jobs this Releaser prints.
        /// </summary>
        private string _serverName;
        /// <summary>
        /// Initializes a new instance of the Releaser class.
        /// </summary>
        /// <param name="serverName">The name or IP address of the server this Releaser reads jobs from for processing.</param>
        public Releaser(string serverName) 
        {
            // Initialize everything.
            this._serverName = serverName;
            this._releaseService = new Secure.ReleaseService();
            this._queueService = new QueueService(serverName);
            this._log = LogManager.GetCurrentClassLogger();
            _setupReleaserBeforeStart();
        }

        /// <summary>
        /// Initializes a new instance of the Releaser class.
        /// </summary>
        /// <param name="serverName">The name or IP address of the server from/to which this Releaser  
        /// reads jobs, routes jobs, and updates job status for processing.</param>
        /// <param name="releaseService">Interface that provides methods for updating job status.</param>
        /// <param name="queueService">Interface that provides methods for accessing the print queue service.</param>
        /// <param name="webApiFactory">Interface that provides methods for creating IWebApiService objects.</param>
        /// <param name="perfWriter">Interface that provides methods for writing performance metrics log entries.</param>
        public Releaser(string serverName, IReleaseService releaseService, IQueueService queueService, IWebApiServiceFactory webApiFactory, IPAPerformanceMetricsWriter perfWriter)
        {
             // The perf writer may be null, but the other three services are required.
             if (queueService == null) throw new InvalidOperationException("Must specify non-null QueueService instance");
             if (webApiFactory == null) throw new InvalidOperationException("Must specify non-null WebApiFactory instance");
             if (releaseService == null) throw new InvalidOperationException("Must specify non-null ReleaseService instance");

             this._serverName = serverName;
             this._queueService = queueService;
             this._webApiFactory = webApiFactory;
             this._releaseService = releaseService;
             this._perfWriter = perfWriter;
             this._log = LogManager.GetCurrentClassLogger();

             TaskRunSchedule = ConfigurationManager.AppSettings["TaskRunScheduleInMillisec"];

            // Initialize everything.
            _setupReleaserBeforeStart();
        }

        /// <summary>
        /// This method performs all of the common tasks needed to setup a Releaser object.
        /// </summary>
        private void _setupReleaserBeforeStart()
        {
            // The schedule is read again here, because the serverName-only constructor reaches
            // this point without having read it.
            TaskRunSchedule = ConfigurationManager.AppSettings["TaskRunScheduleInMillisec"];

            //Jobs left printing when the service last stopped are pending again.
            this._releaseService.ResetReleaseJobStatus(this._serverName);

            //Loads any pending jobs from the database.
            this._jobsToAssign = this._queueService.GetNewJobs();
            
            this._tasks = new ConcurrentDictionary<Int64, Task>();
            this._errorsPerJob = new ConcurrentDictionary<Int64, int>(); 

            this._cancellation = new CancellationTokenSource();

            // This sets the NLog variable used by NLog.config to prefix log files with Release-
            // and the host name. LogManager.Configuration must already be loaded, or this line
            // throws.
            NLog.LogManager.Configuration.Variables["pa_logfileprefix"] = "Release-" + Dns.GetHostName();        //for use by NLog.config
        }
        
        /// <summary>
        /// Initiates processing of release jobs.
        /// </summary>
        /// <param name="waitEvent">A System.Threading.EventWaitHandle object that specifies
        /// the signaling mechanism used to detect when the Service stops work.</param>
        public void Start(EventWaitHandle waitEvent)
        {
            this._waitEvent = waitEvent;
            
            Task.Factory.StartNew(() =>
            {
                this._log.Info("Started.");
                
                Stopwatch jobTimer = new Stopwatch();
                
                // This loop is the single job dispatcher. Cancelling _cancellation ends it, and
                // after the last pass it sets _waitEvent so a waiting service stop can finish.
                while (!_cancellation.Token.IsCancellationRequested)
                {
                    // Each pass picks up the jobs released since the last one.
                    this.NotifyNewJobs();
                    if (this._jobsToAssign.Count > 0)
                    {
                        //Get list of servers, calling server for current status.
                        List<ApiServer> serverCollection = this._queueService.GetQueueServers()
                            .Where(s => string.Equals(s.Host, this._serverName, StringComparison.OrdinalIgnoreCase)).ToList();

                        //Loop through the jobs to send to the processing servers.
                        for (int i = 0; i < this._jobsToAssign.Count; i++)
                        {
                            ReleaseJob job = this._jobsToAssign[i];
                            
                            //The jobs could theoretically time out while getting a hostServer.
                            job.JobTimer.Start();
                            ReleaseJob.ReleaseJobTimes timer = new ReleaseJob.ReleaseJobTimes();
                            // _jobPartCounter is static and only this loop increments it, so part
                            // ids are unique across every Releaser in the process. The value is
                            // recorded before the increment, so the first job gets part 0.
                            timer.jobPartID = _jobPartCounter;
                            job.JobProcessingTimingMap.Add(_jobPartCounter, timer);
                            _jobPartCounter++;
                            
                            //Get the first server that is available to process a print job as the hostServer.
                            ApiServer hostServer = serverCollection.FirstOrDefault(x => shouldServerProcess(ref x));

                            if (hostServer != null)
                            {
                                updateServerInMemory(hostServer);

                                //Update the job's status before we start processing it.
                                this._jobsToAssign[i].ReleaseStatus = FenvoVoJobStatus.Printing;
                                this._jobsToAssign[i].ReleaseServerId = hostServer.ServerID;
                                this._releaseService.UpdateReleaseJobStatus(this._jobsToAssign[i].ReleaseJobId, FenvoVoJobStatus.Printing);
                                
                                // The returned task is tracked by job Id and is not awaited here.
                                // If the Id is already present, TryAdd leaves the existing entry
                                // and this task goes untracked by Stop.
                                Task task = this.processJobAsync(this._jobsToAssign[i], hostServer);
                                
                                //Add the task to a thread-safe collection.
                                this._tasks.TryAdd(_jobsToAssign[i].Id, task);
                                _errorsPerJob.TryAdd(_jobsToAssign[i].Id, 0);
                            }
                            else
                            {
                                // With no server available, the remaining jobs stay in
                                // _jobsToAssign for the next pass. Restarting jobTimer here is
                                // what makes the overhead subtracted below count only from this
                                // failed pass.
                                jobTimer.Restart();
                                //no server is available to talk to, so bail
                                break;
                            }

                            // This also runs for the job that had no server, but the break above
                            // skips it for that job.
                            job.ReleaseJobTimer.Start();
                        }

                        //Remove all ReleaseJobs in memory if they were started. Don't want complete jobs hanging around.
                        this._jobsToAssign.RemoveAll(x => (x.ReleaseStatus == FenvoVoJobStatus.Printing));
                        // TaskRunSchedule must parse as an integer of milliseconds, or Convert
                        // throws and ends the dispatcher task. For example, a schedule of 5000
                        // with 1200 ms on jobTimer gives a 3800 ms wait. A non-positive result
                        // skips the sleep entirely.
                        TimeSpan wait = TimeSpan.FromMilliseconds(Convert.ToInt64(TaskRunSchedule)).Subtract(jobTimer.Elapsed); //subtract processing overhead

                        if (wait > TimeSpan.Zero)
                        {
                            try
                            {
                                // The sleep runs as a cancellable wait, so Stop ends it at once.
                                // The exception raised by that cancellation is swallowed only when
                                // cancellation was actually requested, and any other exception
                                // still propagates.
                                Task.Factory.StartNew(
                                    () => Thread.Sleep(wait), 
                                    _cancellation.Token, 
                                    TaskCreationOptions.AttachedToParent, 
                                    TaskScheduler.Default).Wait(_cancellation.Token);
                            }
                            catch (Exception) when (_cancellation.Token.IsCancellationRequested)
                            {
                            }
                        }
                    }
                    else
                    {
                        //Sleep for a bit, so we don't spam the database with requests.
                        Int32 sleepTime = Convert.ToInt32(TaskRunSchedule);
                        try
                        {
                            Task.Factory.StartNew(
                                () => Thread.Sleep(sleepTime),
                                this._cancellation.Token, TaskCreationOptions.AttachedToParent, TaskScheduler.Current).Wait(this._cancellation.Token);
                        }
                        catch (Exception) when (this._cancellation.Token.IsCancellationRequested)
                        {
                        }
                    }
                }

                //End the loop by allowing the service to finish stopping.
                this._log.Log(LogLevel.Info, "Stopped.");
                this._waitEvent.Set();
            });
        }
        
        /// <summary>
        /// Initiates shut down of the Releaser.
        /// </summary>
        public void Stop()
        {
            //Cancel processing of new jobs.
            this._cancellation.Cancel();

            //Loop waiting for all of the tasks to complete their work.
            while (this._tasks.Count > 0)
            {
                // WhenAny blocks until one tracked task finishes, and handleCompletedTasks then
                // removes it, so the loop ends once every in-flight job has completed. Stop
                // therefore blocks the caller until then.
                this.handleCompletedTasks(Task.WhenAny(this._tasks.Values));
            }
        }
        /// <summary>
        /// Allows outside sources to notify the releaser that there is a new job available in the database.
        /// From the Print database.
        /// </summary>
        public void NotifyNewJobs() 
        {
            // Finished releases are let go, so a job set pending again (a retry) is released again.
            foreach (var finished in this._tasks.Values.Where(t => t.IsCompleted).ToList())
                this.handleCompletedTasks(Task.FromResult(finished));
            // Jobs already waiting or being processed are not added a second time.
            var newJobs = this._releaseService.GetReleaseJobsForServer(this._serverName, true)
                .Where(j => !this._tasks.ContainsKey(j.ReleaseJobId) && !this._jobsToAssign.Any(a => a.ReleaseJobId == j.ReleaseJobId))
                .ToList();
            this._jobsToAssign.AddRange(newJobs);
        }
        /// <summary>
        /// A predicate to evaluate a server to determine whether or not it is available to process a print job.
        /// </summary>
        /// <param name="a">An ApiServer object to evaluate.</param>
        /// <returns>True if the server should accept another print job; otherwise, false.</returns>
        private Boolean shouldServerProcess(ref ApiServer a)
        {
            //don't use server stats, so the server is always available to process a job.
            return true;
        }
        /// <summary>
        /// Method to update in-memory representation of the ApiServer's properties since the Job Service
        /// won't ask the API servers for their latest properties for awhile.
        /// </summary>
        /// <param name="a">An ApiServer object to update.</param>
        private void updateServerInMemory(ApiServer a)
        {
            // The cached load is bumped by 20% per assigned job, so the snapshot reflects the new
            // work until servers are queried again. For example, 50% becomes 60% and then 72%.
            a.CurrentActiveJobs++;
            // ProcessorLoad must be a number, optionally ending in %, in the current culture's
            // format, or Convert.ToSingle throws.
            float currentCPU = Convert.ToSingle(a.ProcessorLoad.TrimEnd('%'));
            currentCPU = currentCPU + (float)(currentCPU * 0.2);
            a.ProcessorLoad = currentCPU.ToString() + "%";            
        }
        /// <summary>
        /// Prints a release job's data, held by this server under the queue it was submitted to, to
        /// the printer it is released to, with the engine for its kind of data, and records
        /// the outcome (the spool job id when printed).
        /// </summary>
        /// <param name="toRender">The job to be processed.</param>
        /// <returns>If error occurs, returns the error message otherwise an empty string if success.</returns>
        private async Task<string> processJobAsync(ReleaseJob toRender, ApiServer hostServer)
        {
            await Task.Yield();
            this._log.Info("Releasing job with id=" + toRender.ReleaseJobId);
            this._log.Info(toRender.JobName + ": Release task created.");

            try
            {
                string strErrorMessage = "";
                uint spoolJobId;
                IJobRelease jobRelease = this.CreateJobRelease(toRender.DataType);
                // The job's data is in this server's payload folder, named as ApiServer.PathToJob names it.
                string pathToData = Path.Combine(hostServer.PayloadPath, "Queue-" + toRender.SubmittedToQueueId, "job_" + toRender.JobIdentifier + ".GhostScript");
                if (jobRelease.Release(toRender.ReleaseToPrintSpoolName, toRender.DocumentName, pathToData, toRender.JobDetails ?? new JobSubmission(), out spoolJobId))
                {
                    this._releaseService.UpdateReleaseJobStatus(toRender.ReleaseJobId, FenvoVoJobStatus.Complete, (int)spoolJobId);
                    return strErrorMessage;
                }
                strErrorMessage = "Error occurred releasing job with id=" + toRender.ReleaseJobId + " to " + toRender.ReleaseToPrintSpoolName;
                this.LogExceptionNoStackTrace(strErrorMessage);
                this._releaseService.UpdateReleaseJobStatus(toRender.ReleaseJobId, FenvoVoJobStatus.QueueFailed);
                return strErrorMessage;
            }
            catch (Exception ex)
            {
                string strErrorMessage = "Exception occurred while releasing job with id=" + toRender.ReleaseJobId;
                this.logException(ex, strErrorMessage);
                this._releaseService.UpdateReleaseJobStatus(toRender.ReleaseJobId, FenvoVoJobStatus.QueueFailed);
                return strErrorMessage;
            }
        }

        /// <summary>
        /// Method that checks to see if any tasks are completed.
        /// </summary>
        /// <param name="completedTask">The task that is complete.</param>
        private void handleCompletedTasks(Task<Task> completedTask)
        {
            // completedTask comes from WhenAny, so it has already finished and reading Result does
            // not block. Result is the job task itself.
            Task finishedTask = completedTask.Result;
            Task<string> jobResult = finishedTask as Task<string>;

            //Check to see if the request succeeded.
            if (jobResult != null && !String.IsNullOrEmpty(jobResult.Result))
            {
                //If errors occurred, log that fact.
                this._log.Error(jobResult.Result);
            }
            //Remove this task from the _tasks collection.
            long taskKey = this._tasks.FirstOrDefault(x => x.Value == finishedTask).Key;
            Task tv;
            this._tasks.TryRemove(taskKey, out tv);
            int errorValue = 0;
            this._errorsPerJob.TryRemove(taskKey, out errorValue);
        }
        /// <summary>
        /// Logs information related to the specified exception.
        /// </summary>
        /// <param name="ex">An Exception object containing information about the error to log.</param>
        /// <param name="message">A string containing information about the error.</param>
        private void logException(Exception ex, string message)
        {
            this._log.Error(message + "\nException: " + ex.Message + "\nInner: " + (ex.InnerException?.Message ?? "") + "\nStackTrace: " + ex.StackTrace);
        }

        /// <summary>
        /// Logs error message without any stack trace 
        /// </summary>
        /// <param name="msg">A string containing information about the error.</param>
        private void LogExceptionNoStackTrace(string msg)
        {
            this._log.Error(msg);
        }
    }
}
