/*
 * Turns held jobs into release jobs and lets the server side list, reset, update and delete them.
 * Every release path, whether by job, id list, release code or immediate release, ends in Release.
 * Release skips jobs that can't be released, stores one pending ReleaseJob per job and raises the
 * held job's release count inside the same unit of work. Release-job reads and writes go through
 * Read and Write, which hand the repository factory to the unit-of-work factory. The server then
 * moves each job on with UpdateReleaseJobStatus, and ResetReleaseJobStatus puts its Printing jobs
 * back to Pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using Queue = BrareTra.RALNOTEC.Models.Queue;
using QueueGroup = BrareTra.RALNOTEC.Models.QueueGroup;

namespace BrareTra.RALNOTEC.Secure
{
    /// <summary>
    /// Releases held (secure) jobs to a queue: each release is a release job (table ReleaseJob) that
    /// the release service of the queue's server prints and marks complete or failed.
    /// </summary>
    public class ReleaseService : BaseService, IReleaseService
    {
        private readonly ISecureService _secureService;
        private readonly ISettingsRetrieveService _settingsService;

        /// <summary>
        /// Builds the concrete factories and services itself; the second constructor takes them
        /// from the caller instead.
        /// </summary>
        public ReleaseService()
            : this(new UnitOfWorkFactory(), new RepositoryFactory(), new SecureService(), new SettingsRetrieveService())
        {
        }

        public ReleaseService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory, ISecureService secureService, ISettingsRetrieveService settingsService)
            : base(unitOfWorkFactory, repositoryFactory)
        {
            _secureService = secureService;
            _settingsService = settingsService;
        }

        /// <summary>
        /// Runs one repository read inside a unit of work that the factory creates and ends.
        /// </summary>
        private T Read<T>(Func<IReleaseJobRepository, T> read)
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, read);
        }

        private void Write(Action<IReleaseJobRepository> write)
        {
            _unitOfWorkFactory.Write(_repositoryFactory, write);
        }

        public List<ReleaseJob> GetReleaseJobsForServer(string serverName, bool pendingOnly)
        {
            // pendingOnly chooses ListPendingForServer; otherwise ListForServer returns all of the
            // server's release jobs.
            return pendingOnly ? Read(r => r.ListPendingForServer(serverName)) : Read(r => r.ListForServer(serverName));
        }

        public List<ReleaseJobListItem> GetReleaseJobItemsForSearch(ReleaseJobSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            // The unit of work is disposed once the search returns; the repository sets
            // totalCount.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<IReleaseJobRepository>(unitOfWork).ListItemsForSearch(criteria, pageInfo, out totalCount);
        }

        /// <summary>
        /// Jobs the server was printing when it stopped are printed again.
        /// </summary>
        public void ResetReleaseJobStatus(string serverName)
        {
            Write(r => r.UpdateStatus(serverName, FenvoVoJobStatus.Printing, FenvoVoJobStatus.Pending));
        }

        public void UpdateReleaseJobStatus(int releaseJobId, FenvoVoJobStatus releaseStatus, int spoolJobId = 0)
        {
            // spoolJobId is 0 when the caller has no spool job id to record.
            Write(r => r.UpdateStatus(releaseJobId, releaseStatus, spoolJobId));
        }

        public void DeleteReleaseJob(int releaseJobId)
        {
            Write(r => r.Delete(releaseJobId));
        }

        public Task<Queue> GetReleaseDestinationAsync(Queue submittedTo, SecureJob toRelease, IWebApiServiceFactory webApiFactory)
        {
            // Always the queue the job was submitted to, whatever job is passed.
            return Task.FromResult(submittedTo);
        }

        public Task<ReleaseJobResult> ReleaseJobImmediatelyAsync(SecureJob toRelease, Queue submittedTo, AuthenticatedUser currentUser, string webApiAuthToken = null, IWebApiServiceFactory webApiFactory = null)
        {
            // Releases the job to the queue it was submitted to, with the same checks and counting
            // as every other release.
            return Task.FromResult(Release(new List<SecureJob> { toRelease }, submittedTo.QueueId, submittedTo.PrinterSpoolName, currentUser));
        }

        public ValidateResult SecurePreflightCheckReleaseImmediately(SecureJob toRelease, Queue submittedTo)
        {
            var result = new ValidateResult();
            // An offline queue adds an error keyed to ServerQueueID; otherwise the result has no
            // errors.
            if (submittedTo.Offline)
                result.AddError("The queue is offline.", "ServerQueueID");
            return result;
        }

        public ValidateResult ReleaseImmediatelyCheckForPAJobSecurity(ValidateResult check, SecureJob toRelease)
        {
            // Adds to the result passed in and returns that same object, so checks made earlier
            // keep their errors.
            if (toRelease.ReleaseImmediatelyResult != FenvoVoJobResult.Success)
                check.AddError("The job can't be released now.", "ReleaseImmediately");
            return check;
        }

        public Task<APIResult<ReleaseJobResult>> ReleaseJobAsync(string releaseInitiator)
        {
            // A null or empty address skips the lookup. Otherwise the user is looked up by email
            // through a UserService built on this service's factories.
            var user = string.IsNullOrEmpty(releaseInitiator) ? null : new UserService(_unitOfWorkFactory, _repositoryFactory).GetByEmail(releaseInitiator, true, false);
            // Only an active user gives OK with Success; a missing or inactive user gives NotFound
            // with Cancel. No job is released here.
            return Task.FromResult(user != null && user.IsActive
                ? new APIResult<ReleaseJobResult>(System.Net.HttpStatusCode.OK, null, new ReleaseJobResult { Result = FenvoVoJobResult.Success })
                : new APIResult<ReleaseJobResult>(System.Net.HttpStatusCode.NotFound, "No active user has the address " + releaseInitiator + ".", new ReleaseJobResult { Result = FenvoVoJobResult.Cancel }));
        }

        public ReleaseJobResult ReleaseJob(SecureJob toRelease, Queue releaseTo, AuthenticatedUser user, ref QueueGroup compatibilityGroup, bool ignoreCompatibility = false, bool sendReleaseNotification = false, bool isReleasedByAdmin = false)
        {
            return ReleaseMultipleJobs(new List<SecureJob> { toRelease }, releaseTo, user, ignoreCompatibility);
        }

        public ReleaseJobResult ReleaseJobForCode(string releaseCode, Queue releaseTo, AuthenticatedUser user, bool allowAnonymous, bool ignoreCompatibility = false)
        {
            var job = _secureService.GetSecureJobByReleaseCode(releaseCode);
            // A code with no job, or an anonymous job when anonymous release isn't allowed,
            // returns Cancel with one job not released, and no release job is created.
            if (job == null || (job.IsAnonymous && !allowAnonymous))
                return new ReleaseJobResult { Result = FenvoVoJobResult.Cancel, NotReleasedCount = 1 };
            return ReleaseMultipleJobs(new List<SecureJob> { job }, releaseTo, user, ignoreCompatibility);
        }

        public ReleaseJobResult ReleaseMultipleJobs(List<int> jobIds, Queue releaseTo, AuthenticatedUser user, bool ignoreCompatibility = false)
        {
            // Ids with no held job are dropped before Release, so they don't count in
            // NotReleasedCount: ids 4, 5 and 6 with 5 unknown release at most two jobs.
            return ReleaseMultipleJobs(jobIds.Select(_secureService.GetSecureJobById).Where(j => j != null).ToList(), releaseTo, user, ignoreCompatibility);
        }

        public ReleaseJobResult ReleaseMultipleJobs(List<SecureJob> jobList, Queue releaseTo, AuthenticatedUser user, bool ignoreCompatibility = false)
        {
            return Release(jobList, releaseTo.QueueId, releaseTo.PrinterSpoolName, user);
        }

        /// <summary>
        /// A job that can't be released (expired, not ready, no release left) is not released; each
        /// other job gets a pending release job and counts one release.
        /// </summary>
        private ReleaseJobResult Release(List<SecureJob> jobList, int releaseToQueueId, string releaseToPrintSpoolName, AuthenticatedUser user)
        {
            var result = new ReleaseJobResult();
            foreach (var job in jobList)
            {
                if (!job.IsReleaseable)
                {
                    result.NotReleasedCount++;
                    continue;
                }
                // Queue and spool name come from the caller and the rest from the held job.
                // ReleasedByUserId is 0 when no user is given, and ReleaseDate is local time.
                var releaseJob = new ReleaseJob
                {
                    SecureJobId = job.SecureJobId,
                    SubmittedToQueueId = job.SubmittedToQueueId,
                    ReleasedToQueueId = releaseToQueueId,
                    DocumentName = job.DocumentName,
                    ReleaseStatus = FenvoVoJobStatus.Pending,
                    ReleasedByUserId = user == null ? 0 : user.UserId,
                    JobIdentifier = job.JobIdentifier,
                    DataType = job.DataType,
                    ReleaseToPrintSpoolName = releaseToPrintSpoolName,
                    ReleaseDate = DateTime.Now,
                    TotalPages = job.TotalPageCount,
                    JobDetails = job.JobDetails
                };
                // Each job gets its own unit of work, which creates the release job and updates
                // the held job.
                using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                {
                    _repositoryFactory.Create<IReleaseJobRepository>(unitOfWork).Create(releaseJob);
                    // The held job has one release fewer left.
                    var db = ((BrareTraUnitOfWork)unitOfWork).DataContext;
                    // If the held job isn't found, the release job has still been created and is
                    // still counted as released.
                    var held = db.SecureJobs.Find(job.SecureJobId);
                    if (held != null)
                    {
                        held.ReleaseCount++;
                        held.LastReleaseDate = releaseJob.ReleaseDate;
                        db.SaveChanges();
                    }
                }
                // Only the last release job created is kept here when several jobs are released.
                result.ReleaseJob = releaseJob;
                result.ReleasedCount++;
            }
            // An empty list is Success; otherwise at least one release is needed: 1 of 3 released
            // gives Success, 0 of 2 gives Cancel.
            result.Result = result.ReleasedCount > 0 || jobList.Count == 0 ? FenvoVoJobResult.Success : FenvoVoJobResult.Cancel;
            return result;
        }

        public int GetAutoCleanupDays()
        {
            var settings = _settingsService.GetSecureSettings();
            // Returns 0 days when there are no settings or cleanup is off, and the stored day
            // count otherwise.
            return settings == null || !settings.AutoCleanupEnabled ? 0 : settings.AutoCleanupDays;
        }
    }
}
