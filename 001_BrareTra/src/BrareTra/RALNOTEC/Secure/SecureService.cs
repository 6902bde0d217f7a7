/*
 * Wraps a repository of held (secure) print jobs in service calls. Each read or change goes
 * through Jobs, which opens a unit of work, runs one repository call, commits and returns the
 * result. Creation checks that the release code is unused in the same unit of work before saving.
 * Per-queue release lists take the user's releasable jobs, filter them in memory, then count,
 * sort, page and project them to SecureQueueJob. Job custom fields are updated through the job
 * service rather than the secure job repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using AutoMapper.QueryableExtensions;
using NLog;
using BrareTra.Common;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Notifications;
using BrareTra.RALNOTEC.Rules;
using Queue = BrareTra.RALNOTEC.Models.Queue;
using QueueGroup = BrareTra.RALNOTEC.Models.QueueGroup;

namespace BrareTra.RALNOTEC.Secure
{
    /// <summary>
    /// Uses the _unitOfWorkFactory and _repositoryFactory supplied through BaseService for every
    /// repository call.
    /// </summary>
    public class SecureService : BaseService, ISecureService
    {
        IRuleService _ruleService;
        IJobService _jobService;
        INotificationService _notificationService;
        ISettingsRetrieveService _settingsService;
        IUserService _userService;
        
        ILogger _logger;
        private SystemSettings settings;

        private static SecureService instance = null;


        /// <summary>
        /// Builds its own concrete factories and settings service but sets no job service, so
        /// UpdateJobCustomFields needs an instance from the injecting constructor.
        /// </summary>
        public SecureService()
            : base(new UnitOfWorkFactory(), new RepositoryFactory())
        {
            _settingsService = new SettingsRetrieveService();
        }

        public SecureService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory,
            IRuleService ruleService,
            IJobService jobService,
            INotificationService notificationService,
            ISettingsRetrieveService settingsService,
            IUserService userService)
            : base(unitOfWorkFactory, repositoryFactory)
        {
            _ruleService = ruleService;
            _jobService = jobService;
            _notificationService = notificationService;
            _settingsService = settingsService;
            _userService = userService;
        }

        /// <summary>
        /// Reads (or changes and saves) the held jobs of table SecureJob through their repository,
        /// in one unit of work.
        /// </summary>
        private T Jobs<T>(Func<ISecureJobRepository, T> use)
        {
            // Commit runs only after use returns, so an exception from the repository call skips
            // the commit and propagates, while the using block still disposes the unit of work.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var result = use(_repositoryFactory.Create<ISecureJobRepository>(unitOfWork));
                unitOfWork.Commit();
                return result;
            }
        }

        /// <summary>
        /// The user's jobs that can still be released (ready, not expired, releases left), oldest
        /// first.
        /// </summary>
        private List<SecureJob> Releasable(int userId)
        {
            int totalCount;
            // Passes no paging and discards the count output, keeping only the list.
            return Jobs(repo => repo.ListReleasableForUser(userId, null, out totalCount));
        }

        #region CRUD

        public ValidateResult CreateSecureJob(SecureJob toCreate, Queue submittedTo, SystemSettings settings)
        {
            // Sets the queue on the caller's object before validation, so it stays set even when
            // creation is refused.
            toCreate.SubmittedToQueueId = submittedTo.QueueId;
            return Jobs(repo =>
            {
                // A release code belongs to one held job only.
                var result = new ValidateResult();
                // A null or empty release code skips the uniqueness check, so any number of jobs
                // without a code can be created.
                if (!string.IsNullOrEmpty(toCreate.ReleaseCode) && repo.ExistForReleaseCode(toCreate.ReleaseCode, 0))
                {
                    result.AddError(Resources.SecureService.DuplicateReleaseCode, "ReleaseCode");
                    return result;
                }
                repo.Create(toCreate);
                // SavedId takes whatever SecureJobId holds after Create, within the same unit of
                // work.
                result.SavedId = toCreate.SecureJobId;
                return result;
            });
        }

        public ValidateResult UpdateReleaseOptions(SecureJob toUpdate, SecureSettings secureSettings)
        {
            return null;
        }


        public ValidateResult UpdateCustomFields(SecureJob toUpdate, List<CustomFieldValue> fieldValues)
        {
            return null;
        }

        public void UpdatePayloadAvailable(SecureJob toUpdate, AuthenticatedUser user)
        {
            // The payload is in: a job waiting for it becomes ready to release.
            toUpdate.SubmissionStatus = PASecureSubmissionState.ReadyToRelease;
            Jobs(repo =>
            {
                repo.ClearSubmissionState(toUpdate.JobIdentifier, PASecureSubmissionState.WaitingForPayload);
                return true;
            });
        }

        public Job UpdateJobCustomFields(int? jobId, IEnumerable<CustomFieldValue> fieldValues)
        {
            // A null id, or an id the job service cannot find, returns null without attempting any
            // update.
            var job = jobId.HasValue ? _jobService.GetJob(jobId.Value) : null;
            if (job == null)
                return null;
            // Returns the same job object on success and null when the update result reports
            // failure; ToList enumerates fieldValues once, and a null sequence throws
            // ArgumentNullException.
            return _jobService.UpdateJobCustomFields(job, fieldValues.ToList()).Success ? job : null;
        }

        public ValidateResult UpdateAnonymousJobsIdentity(int userId, string anonToken)
        {
            // The anonymous jobs waiting for their user to authenticate become the user's.
            return Jobs(repo =>
            {
                var result = new ValidateResult();
                var waiting = repo.GetWaitingForAuthentication(anonToken);
                // No waiting job for the token yields an error result, and nothing is updated.
                if (waiting == null)
                {
                    result.AddError(Resources.SecureService.CannotFindAnonymousJob);
                    return result;
                }
                // The expiry of the waiting job found by the token is passed on with the user id
                // to the reassignment.
                repo.UpdateAnonymousJobsToUser(userId, anonToken, waiting.DateExpires);
                return result;
            });
        }


        #endregion
        #region CRUD

        public ValidateResult DeleteSecureJob(SecureJob toDelete, AuthenticatedUser deletedBy, bool systemAction = false)
        {
            return Jobs(repo =>
            {
                // Deletes by SecureJobId alone, so an object carrying only the id is enough, as
                // DeleteCleanupJob relies on.
                repo.Delete(toDelete.SecureJobId);
                return new ValidateResult();
            });
        }

        public ValidateResult DeleteSecureJobsForQueue(int queueId)
        {
            return Jobs(repo =>
            {
                repo.DeleteForQueue(queueId);
                return new ValidateResult();
            });
        }

        public SecureJob GetSecureJobById(int jobId)
        {
            return Jobs(repo => repo.Get(jobId));
        }

        public APIResult<SecureJob> ValidateReleaseRequest(int secureJobId, bool validateOnly = false)
        {
            var job = GetSecureJobById(secureJobId);
            if (job == null)
                return new APIResult<SecureJob>(System.Net.HttpStatusCode.NotFound, "No Job to Release");
            // A found job gives 200 OK with the job as payload, or with a null payload when only
            // validation was asked for; a missing one gives 404.
            return new APIResult<SecureJob>(System.Net.HttpStatusCode.OK, null, validateOnly ? null : job);
        }

        public bool IsPrintJobValid(int secureJobId)
        {
            var job = GetSecureJobById(secureJobId);
            // Valid only when the job exists and expires strictly after the local time now; a job
            // expiring at this exact moment counts as invalid.
            return job != null && job.DateExpires > DateTime.Now;
        }

        public SecureJob GetSecureJobByIdentifier(string jobIdentifier)
        {
            Guid identifier;
            // A string that is not a GUID, such as "abc", returns null without opening a unit of
            // work.
            if (Guid.TryParse(jobIdentifier, out identifier))
                return Jobs(repo => repo.Get(identifier));
            return null;
        }

        public SecureJob GetSecureJobByReleaseCode(string releaseCode)
        {
            return Jobs(repo => repo.GetReleasable(releaseCode));
        }

        public List<SecureJob> GetReleasableJobsForUser(int userId)
        {
            return Releasable(userId);
        }

        public List<SecureJob> GetReleasableJobsForUser(int userId, ReleaseSortOption sortOption)
        {
            return null;
        }

        public List<SecureJob> GetReleasableJobsForUser(int userId, PagingInfo pageInfo, out int totalCount)
        {
            int count = 0;
            // The count goes through a local because C# does not allow an out parameter to be used
            // inside a lambda.
            var jobs = Jobs(repo => repo.ListReleasableForUser(userId, pageInfo, out count));
            totalCount = count;
            return jobs;
        }

        public List<SecureJob> GetSecureJobsForQueue(int queueId)
        {
            return Jobs(repo => repo.ListForQueue(queueId));
        }

        /// <summary>
        /// The queue's expired jobs.
        /// </summary>
        public List<SecureCleanupJob> GetCleanupJobsForQueue(int queueId)
        {
            // The cutoff time is taken once, before the unit of work, and passed to the
            // repository.
            var now = DateTime.Now;
            return Jobs(repo => repo.ListCleanupForQueue(queueId, now));
        }

        public List<SecureJobListItem> SearchForSecureJobs(SecureJobSearchCriteria criteria, PagingInfo pageInfo, int queueId, out int totalCount)
        {
            // Every user's held jobs (a user or queue id of 0 takes all), newest first unless
            // sorted ascending; a page size of 0 lists them all.
            if (queueId != 0)
                criteria.SubmittedToQueueId = queueId;
            // A non-zero queueId overwrites the caller's criteria object; 0 leaves the criteria's
            // queue as given.
            int count = 0;
            var jobs = Jobs(repo => repo.ListForSearch(criteria, pageInfo, out count));
            totalCount = count;
            return jobs;
        }

        public List<SecureQueueJob> GetReleasableJobsForUserAndQueue(int userId, int releaseToQueueId, PagingInfo pageInfo, out int totalCount)
        {
            // The user's releasable jobs held at the queue, newest first unless sorted ascending;
            // a page size of 0 lists them all.
            var jobs = Releasable(userId).Where(j => j.SubmittedToQueueId == releaseToQueueId).ToList();
            // The total is counted after the queue filter but before paging, so it can exceed the
            // page length.
            totalCount = jobs.Count;
            // Ascending only when SortDirection is exactly "ASC" (case-sensitive); a null pageInfo
            // or any other value sorts newest first.
            var sorted = pageInfo != null && pageInfo.SortDirection == "ASC" ? jobs.OrderBy(j => j.DateSubmitted) : jobs.OrderByDescending(j => j.DateSubmitted);
            // PageIndex counts from zero: with PageIndex 2 and PageSize 10, it skips 20 jobs and
            // takes the 21st to 30th.
            var page = pageInfo == null || pageInfo.PageSize <= 0 ? sorted : sorted.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize);
            return page.Select(ToQueueJob).ToList();
        }

        /// <summary>
        /// Copies five fields into the queue view; no other SecureJob data is carried over.
        /// </summary>
        private static SecureQueueJob ToQueueJob(SecureJob job)
        {
            return new SecureQueueJob { SecureJobId = job.SecureJobId, DocumentName = job.DocumentName, TotalPageCount = job.TotalPageCount, ReleasesRemaining = job.ReleasesRemaining, DateSubmitted = job.DateSubmitted };
        }

        public SecureQueueJob GetReleasableJobForUserAndQueue(int userId, int releaseToQueueId, int secureJobId)
        {
            // The job must both be releasable for the user and be held at the given queue; a match
            // on id alone returns null.
            var job = Releasable(userId).FirstOrDefault(j => j.SubmittedToQueueId == releaseToQueueId && j.SecureJobId == secureJobId);
            if (job != null)
                return ToQueueJob(job);
            return null;
        }

        public void DeleteCleanupJob(SecureCleanupJob toDelete)
        {
            // Wraps the cleanup entry's id in a minimal SecureJob and passes no user, marking the
            // delete as a system action.
            DeleteSecureJob(new SecureJob { SecureJobId = toDelete.SecureJobId }, null, true);
        }
        #endregion

        public ReleaseSortOption? GetReleaseOrderByQueueId(int submittedToQueueId)
        {
            return null;
        }


        #region Helper Methods
        private ValidateResult ValidateIdentityNotNull(int userId)
        {
            return null;
        }

        private void StampAsUploaded(SecureJob job)
        {

        }

        private bool CanUserReleaseJobToQueue(SecureJob job, Queue queue)
        {
            return true;
        }

        private bool HasUserReleasedJobAlready(SecureJob job)
        {
            return true;
        }

        private SecureQueueJob ConvertToSecureQueueJob(SecureJob job, int userId, Queue toReleaseTo, QueueGroup queueGroup)
        {
            return null;
        }

        private bool ValidateQueueForRelease(int releaseToQueueId, out DateTime nowInQueueTime)
        {
            nowInQueueTime = DateTime.Now;
            return true;
        }

        private ValidateResult ValidateJobForRelease(SecureJob j, ISecureJobRepository repo)
        {
            return null;
        }

        private void SaveJobToAuditLog(Guid jobIdentifier, PASecureSubmissionState state)
        {

        }

        private SystemSettings GetOrGetDefaultSettings()
        {
            return null;
        }
        #endregion

        private string GetActualSystemLocation(PATransactionFrom method)
        {
            return null;
        }
    }
}
