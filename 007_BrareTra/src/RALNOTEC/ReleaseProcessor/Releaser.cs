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
        /// Initializes a new instance of the Releaser class.
        /// </summary>
        /// <param name="serverName">The name or IP address of the server this Releaser reads jobs from for processing.</param>
        public Releaser(string serverName) 
        {
            // Initialize everything.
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

            PerformanceTracker.OLDTracker.ConfigureCriticalBuckets();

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
                        List<ApiServer> serverCollection = this._releaseService.GetProcessingServers();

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
                                this._jobsToAssign[i].Status = FenvoVoJobStatus.PROCESSING;
                                this._jobsToAssign[i].ReleaseServerId = hostServer.ServerID;
                                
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
                        this._jobsToAssign.RemoveAll(x => (x.Status == FenvoVoJobStatus.PROCESSING));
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
            // Jobs already waiting or being processed are not added a second time.
            var newJobs = this._queueService.GetNewJobs()
                .Where(j => !this._tasks.ContainsKey(j.Id) && !this._jobsToAssign.Any(a => a.Id == j.Id))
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
        /// Sends a ReleaseJob to the target Processor server and obtains
        /// the file to be released.
        /// </summary>
        /// <param name="toRender">The job to be processed.</param>
        /// <returns>If error occurs, returns the error message otherwise an empty string if success.</returns>
        private async Task<string> processJobAsync(ReleaseJob toRender, ApiServer hostServer)
        {
            this._log.Info("Client " + hostServer.Address + ":" + hostServer.ApiServerPort + " supports secure data: " + hostServer.UseSecureData.ToString());
            this._log.Info("Releasing job with id=" + toRender.SpoolFileID);
            this._log.Info(toRender.JobName + ": Release task created.");

            try
            {
                string strErrorMessage = "";
                bool bCancelJob = false;

                // A job is forwarded only when it has an owner server that differs from the server
                // picked to release it. The HasValue test is repeated, which changes nothing. The
                // release timer is paused around the remote calls so forwarding time is not
                // counted as release time.
                if (toRender.OwnerServerId.HasValue && toRender.OwnerServerId.HasValue && toRender.OwnerServerId.Value != toRender.ReleaseServerId)
                {
                    toRender.ReleaseJobTimer.Stop();
                    FenvoVoServer ownerServer = this._releaseService.GetOwnerServer(toRender.OwnerServerId.Value, toRender.ReleaseServerId.Value, toRender);
                    if (ownerServer == null)
                    {
                        this._log.Error("Error performing Job Forwarding.");
                        bCancelJob = true;
                    }
                    else if (ownerServer.ServerId == 0)
                    {
                        this._log.Error(ownerServer.Message);
                        bCancelJob = true;
                    }
                    else
                    {
                        toRender.ReleaseServerAttempt = toRender.ReleaseServerAttempt + 1;

                        //Retrieve the consumer web service interface for calling this ApiServer.
                        IReleaseWebApiService ownerServerWs = this._webApiFactory.GetReleaseServiceInterface(new Uri(string.Format(@"{0}://{1}:{2}/", "http", ownerServer.ServerName, "8000"), UriKind.Absolute));

                        //Send the job to the processing server.
                        bool bJobSuccess = await ownerServerWs.ForwardJob(ownerServer.ServerId, hostServer.ServerID, toRender);
                        toRender.ReleaseJobTimer.Start();

                        if (!bJobSuccess)
                        {
                            this._log.Error("Error performing Job Forwarding.");
                            bCancelJob = true;
                        }
                    }
                }

                if (bCancelJob == false)
                {
                    try
                    {
                        //Fill in timing map variables
                        ReleaseJob.ReleaseJobTimes currentJobParts = toRender.JobProcessingTimingMap[toRender.JobPartID];

                        currentJobParts.downloadToReleaseJobStart = DateTime.Now;
                        currentJobParts.releaseStart = DateTime.Now;
                        currentJobParts.releaseEnd = DateTime.Now;
                        currentJobParts.releaseWait = DateTime.Now - DateTime.Now;
                        currentJobParts.renderToReleaseJobStart = DateTime.Now;
                        currentJobParts.releaseEnd = DateTime.Now;

                        // Forwarded jobs, whose owner is another server, stop here and are not
                        // processed or downloaded locally. Only jobs with no owner, owner 0 or
                        // owner equal to the release server reach the processing server from this
                        // host.
                        if (toRender.OwnerServerId == null || toRender.OwnerServerId == 0 || toRender.OwnerServerId == toRender.ReleaseServerId)
                        {
                            //If SpoolFileID doesn't have storage directory, then bring it up and tag on front so that rendering service can access it, etc.
                            if (!toRender.SpoolFileID.Contains(@"PARenderingData\"))
                            {
                                toRender.SpoolFileID = this._queueService.GetReleaseSpoolFilePath(toRender);     //*Safer as a function b/c if rendering server restarts, doesn't get old path.
                            }
                            //If the SpoolFileID already has the path regardless, get rid of the path, save it as a relative path so that different serivces can use it.
                            toRender.SpoolFileID = @"PARenderingData\" + toRender.SpoolFileID.Substring(toRender.SpoolFileID.IndexOf(@"PARenderingData\") + 16);

                            //Retrieve the consumer web service interface for calling this ApiServer.
                            IReleaseWebApiService ws =
                                this._webApiFactory.GetReleaseServiceInterface(new Uri(string.Format(@"{0}://{1}:{2}/", "http", hostServer.Address, hostServer.ApiServerPort), UriKind.Absolute));

                            //Send the job to the processing server.
                            string fileUrl = "http://" + hostServer.Address + ":" + hostServer.ApiServerPort + "/ProcessFile?jobId=" + toRender.SpoolFileID;
                            bool bJobSuccess = await ws.ProcessJob(toRender.ReleaseServerId, toRender);
                            toRender.ReleaseJobTimer.Start();

                            // Jobs that do not support HMAC have their release file pulled and
                            // prepared here. HMAC jobs skip this download, and the branch below
                            // only triggers a metadata retrieval.
                            if (bJobSuccess && toRender.SupportsHMAC == false)      //If HMAC-supporting, UI2A endpoint will pull job when ready
                            {
                                PASecureJobDataType jobData = null;
                                string sReleaseFileName = "";

                                try
                                {
                                    jobData = this._releaseService.GetJobDataById(toRender.Id);

                                    // A DeleteTime at or before now means the temp file is already
                                    // gone. The job is then removed from the queue and the SDK
                                    // cache, and jobData is cleared so the Rate check below routes
                                    // it to the invalid-rate failure path.
                                    if (jobData.DeleteTime.HasValue && jobData.DeleteTime.Value <= DateTime.Now)
                                    {
                                        toRender.ReleaseJobTimer.Stop();
                                        strErrorMessage = "Rendershield temp file for job " + toRender.Id + " has been deleted. Removing from queue...";
                                        this._log.Warn(strErrorMessage);
                                        this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                                        toRender.ReleaseJobTimer.Start();
                                        //Delete the job on SDK Manager Server cache. (in-memory only)
                                        this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                                        jobData = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    toRender.ReleaseJobTimer.Stop();
                                    strErrorMessage = "Error occurred getting jobdata for job with id=" + toRender.SpoolFileID;
                                    this.logException(ex, strErrorMessage);
                                    this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                                    //Delete the job on SDK Manager Server cache. (in-memory only)
                                    this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                                    toRender.ReleaseJobTimer.Start();
                                    jobData = null;
                                }

                                // A null jobData, whether from a lookup error or an expired temp
                                // file, or a Rate of zero or less both end in the invalid-rate
                                // failure branch. That branch deletes the job a second time for
                                // the lookup and expiry cases.
                                if (jobData != null && jobData.Rate > 0)
                                {
                                    IJobRelease jobRelease2 = this.CreateJobRelease(jobData);

                                    if (toRender.ReleaseServerId.HasValue && toRender.ReleaseServerId.Value > 0)
                                        jobRelease2.ReleaseServerId = toRender.ReleaseServerId.Value;
                                    if (toRender.UILocationId.HasValue)
                                        jobRelease2.UILocationId = toRender.UILocationId.Value;
                                    if (toRender.UILocationEncID > 0)
                                        jobRelease2.UILocationEncID = toRender.UILocationEncID;
                                    if (toRender.PAJobKey.HasValue)
                                        jobRelease2.PAJobKey = toRender.PAJobKey.Value;

                                    // releaseResult is declared dynamic so either anonymous result
                                    // shape below can be read as .Success and .ErrorMessage. It
                                    // stays null only while the vault insert has not failed, and
                                    // that null is what lets the download step run.
                                    dynamic releaseResult = null;

                                    try
                                    {
                                        this._releaseService.AddJobDataToVault(jobRelease2);
                                    }
                                    catch (DataLayerException ex)
                                    {
                                        toRender.ReleaseJobTimer.Stop();
                                        strErrorMessage = "Error occurred adding jobdata into vault for job with id=" + toRender.SpoolFileID;

                                        // Only these two error codes get a specific log entry. Any
                                        // other DataLayerException still fails the job, but
                                        // without a log call here.
                                        if (ex.ErrorCode == DataLayerErrorCodeEnum.INVALID_CLUSTER_RESOURCES)
                                        {
                                            strErrorMessage = "Active Directory Action Cluster Resources incompatible with personalization and policy for job with id=" + toRender.SpoolFileID;
                                            this.logException(ex, strErrorMessage);
                                        }
                                        else if (ex.ErrorCode == DataLayerErrorCodeEnum.POLICY_VALIDATION_FAILED)
                                        {
                                            strErrorMessage = "Policy Validation Failed for job with id=" + toRender.SpoolFileID;
                                            this.logException(ex, strErrorMessage);
                                        }

                                        this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                                        //Delete the job on SDK Manager Server cache. (in-memory only)
                                        this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                                        toRender.ReleaseJobTimer.Start();
                                        toRender.Status = FenvoVoJobStatus.FAILED;
                                        releaseResult = new { Success = false, EncryptedReleaseFile = "", ErrorMessage = "Job failed in 2A release vault. Removing from queue..." };
                                    }

                                    if (releaseResult == null)
                                    {
                                        // The release file is written to FenvoVo under the
                                        // system temp path and named by ReleaseGUID. The download
                                        // lands in a .tmp beside it, and the final file is
                                        // decompressed from that .tmp or copied from it.
                                        sReleaseFileName = Path.GetTempPath() + @"FenvoVo\" + jobRelease2.ReleaseGUID.ToString();

                                        try
                                        {
                                            ws.DownloadReleaseFile(fileUrl, sReleaseFileName + ".tmp");

                                            if (new FileInfo(sReleaseFileName + ".tmp").Exists)
                                            {
                                                using (FileStream fs = new FileStream(sReleaseFileName + ".tmp", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                                {
                                                    // When is7zFile is set, the .tmp is decompressed as
                                                    // GZip despite the flag name. A .tmp that is not
                                                    // valid GZip data throws, and the catch below then
                                                    // fails the job.
                                                    if (toRender.is7zFile)
                                                    {
                                                        using (FileStream output = new FileStream(sReleaseFileName, FileMode.Create))
                                                        using (GZipStream x = new GZipStream(fs, CompressionMode.Decompress))
                                                            x.CopyTo(output);
                                                    }
                                                    else
                                                    {
                                                        FileInfo fiTmp = new FileInfo(sReleaseFileName + ".tmp");
                                                        fiTmp.CopyTo(sReleaseFileName, true);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                toRender.ReleaseJobTimer.Stop();
                                                strErrorMessage = "Error occurred preparing job file for release. " + jobRelease2.ReleaseGUID.ToString() + ".tmp " + " is missing in " + Path.GetTempPath() + @"FenvoVo\";
                                                this.LogExceptionNoStackTrace(strErrorMessage);
                                                this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                                                //Delete the job on SDK Manager Server cache. (in-memory only)
                                                this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                                                toRender.ReleaseJobTimer.Start();
                                                toRender.Status = FenvoVoJobStatus.FAILED;
                                                return strErrorMessage;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            toRender.ReleaseJobTimer.Stop();
                                            strErrorMessage = "Error occurred preparing release file for job with id=" + toRender.SpoolFileID;
                                            this.logException(ex, strErrorMessage);
                                            this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                                            //Delete the job on SDK Manager Server cache. (in-memory only)
                                            this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                                            toRender.ReleaseJobTimer.Start();
                                            toRender.Status = FenvoVoJobStatus.FAILED;
                                            return strErrorMessage;
                                        }
                                        
                                        // For compressed jobs both the final file and the .tmp are
                                        // deleted right after they are produced. A delete failure
                                        // is only logged and does not fail the job.
                                        if (toRender.is7zFile)
                                        {
                                            FileInfo fifinal = new FileInfo(sReleaseFileName);
                                            FileInfo fitemp = new FileInfo(sReleaseFileName + ".tmp");
                                            try
                                            {
                                                fifinal.Delete();
                                                fitemp.Delete();
                                            }
                                            catch (Exception ex)
                                            {
                                                this.LogExceptionNoStackTrace("Exception trying to delete temp release files for job " + toRender.Id + " : " + ex.Message);
                                            }
                                        }

                                        // The file name reported on success is the .tmp name, not
                                        // the decompressed name.
                                        releaseResult = new { Success = true, EncryptedReleaseFile = jobRelease2.ReleaseGUID.ToString() + ".tmp", ErrorMessage = "" };
                                    }

                                    if (releaseResult.Success == true)
                                    {
                                        //Update job status of job in queue to complete
                                        toRender.ReleaseJobTimer.Stop();
                                        toRender.Status = FenvoVoJobStatus.READY_FOR_RELEASE;                                        
                                        toRender.JobManagerRevievedTime = DateTime.Now;
                                        try
                                        {
                                            // This removes the whole directory that holds the
                                            // local spool file, not just the file. A failure here
                                            // is logged and the job still becomes
                                            // READY_FOR_RELEASE.
                                            string path = Path.GetDirectoryName(jobData.LocalSpoolFilePath);
                                            UnManagedMethods.ForceDeleteDirectory(path);
                                        }
                                        catch (Exception ex)
                                        {
                                            this.LogExceptionNoStackTrace("Exception trying to delete temp files at " + jobData.LocalSpoolFilePath + " " + ex.Message);
                                        }
                                        toRender.ReleaseJobTimer.Start();

                                        //Delete the job on SDK Manager Server cache. (in-memory only)
                                        this._queueService.DeleteSDKJob(toRender.SpoolFileID);

                                        toRender.ReleaseJobTimer.Stop();
                                        toRender.ReleaseJobTimer.Start();
                                    }
                                    else
                                    {
                                        toRender.ReleaseJobTimer.Stop();
                                        strErrorMessage = "Error occurred releasing job with id=" + toRender.SpoolFileID + ": " + releaseResult.ErrorMessage;
                                        this.LogExceptionNoStackTrace(strErrorMessage);
                                        this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                                        //Delete the job on SDK Manager Server cache. (in-memory only)
                                        this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                                        toRender.ReleaseJobTimer.Start();
                                        toRender.Status = FenvoVoJobStatus.FAILED;
                                        return strErrorMessage;
                                    }
                                }
                                else
                                {
                                    toRender.ReleaseJobTimer.Stop();
                                    strErrorMessage = "Invalid Rate for job with id=" + toRender.SpoolFileID;
                                    this.LogExceptionNoStackTrace(strErrorMessage);
                                    this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                                    //Delete the job on SDK Manager Server cache. (in-memory only)
                                    this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                                    toRender.ReleaseJobTimer.Start();
                                    toRender.Status = FenvoVoJobStatus.FAILED;
                                    return strErrorMessage;
                                }
                            }
                            else if (bJobSuccess && toRender.SupportsHMAC == true)
                            {
                                // Let 2A endpoint know that UI may need to fetch this job's metadata from Releaser (via UI0RealtimeJobMetadataRequest)
                                IReleaseWebApiService ws2 =
                                    this._webApiFactory.GetReleaseServiceInterface(new Uri(string.Format(@"{0}://{1}:{2}/", "http", hostServer.Address, "8000"), UriKind.Absolute));

                                bool triggerResult = await ws2.TriggerJobMetadataRetrieval(toRender, toRender.ReleaseServerId, toRender.OwnerServerId);
                                toRender.ReleaseJobTimer.Start();

                                // triggerResult is a bool, so the default case can never be
                                // reached.
                                switch (triggerResult)
                                {
                                    case true:
                                        this._log.Info("Trigger API call successful.");
                                        break;
                                    case false:
                                        this._log.Info("Trigger API call failed.");
                                        break;
                                    default:
                                        this._log.Info("Unexpected trigger API outcome, status: " + triggerResult.ToString());
                                        break;
                                }
                            } 
                            else
                            {
                                toRender.ReleaseJobTimer.Stop();
                                //Error occured processing the job in ApiServer
                                strErrorMessage = "Error occurred processing job from ApiServer for job with id=" + toRender.SpoolFileID;
                                this.LogExceptionNoStackTrace(strErrorMessage);
                                this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                                //Delete the job on SDK Manager Server cache. (in-memory only)
                                this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                                toRender.ReleaseJobTimer.Start();
                                toRender.Status = FenvoVoJobStatus.FAILED;
                                return strErrorMessage;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        toRender.ReleaseJobTimer.Stop();
                        //Exception occurred
                        strErrorMessage = "Exception occurred while processing job from ApiServer with id=" + toRender.SpoolFileID;
                        this.logException(ex, strErrorMessage);
                        this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                        //Delete the job on SDK Manager Server cache. (in-memory only)
                        this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                        toRender.ReleaseJobTimer.Start();
                        toRender.Status = FenvoVoJobStatus.FAILED;
                        return strErrorMessage;
                    }
                }
                else
                {
                    //Error occurred forwarding the job in ApiServer
                    strErrorMessage = "Error occurred forwarding job from ApiServer for job with id=" + toRender.SpoolFileID;
                    this.LogExceptionNoStackTrace(strErrorMessage);
                    this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                    //Delete the job on SDK Manager Server cache. (in-memory only)
                    this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                    toRender.Status = FenvoVoJobStatus.FAILED;
                    return strErrorMessage;
                }
                // The success path falls through to here and returns an empty string, which
                // handleCompletedTasks treats as no error. Every failure path returns a non-empty
                // message earlier, so releaseEnd is only stamped on success.
                toRender.ReleaseJobTimer.Start();
                toRender.JobProcessingTimingMap[toRender.JobPartID].releaseEnd = DateTime.Now;
                return strErrorMessage;
            }
            catch (Exception ex)
            {
                // This is the outer safety net. Any exception from forwarding, including one from
                // GetOwnerServer or ForwardJob, marks the job FAILED and removes it. The release
                // timer is not restarted on this path.
                string strErrorMessage = "Exception occurred while processing job from ApiServer with id=" + toRender.SpoolFileID;
                this.logException(ex, strErrorMessage);
                this._queueService.DeleteJob(toRender.SpoolFileID, toRender);
                //Delete the job on SDK Manager Server cache. (in-memory only)
                this._queueService.DeleteSDKJob(toRender.SpoolFileID);
                toRender.Status = FenvoVoJobStatus.FAILED;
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
