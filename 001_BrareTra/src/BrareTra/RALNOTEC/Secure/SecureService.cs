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
        /// Reads (or changes and saves) the held jobs of table SecureJob in one unit of work.
        /// </summary>
        private T Jobs<T>(Func<BrareTraEntities, T> use)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return use(((BrareTraUnitOfWork)unitOfWork).DataContext);
        }

        /// <summary>
        /// The user's jobs that can still be released: ready, not expired, releases left.
        /// </summary>
        private static IQueryable<SecureJob> Releasable(BrareTraEntities db, int userId)
        {
            var now = DateTime.Now;
            return db.SecureJobs.Where(j => j.SubmittedByUserId == userId && j.SubmissionStatus == PASecureSubmissionState.ReadyToRelease
                && j.DateExpires > now && j.ReleaseCount < j.MaxReleaseCount);
        }

        #region CRUD

        /// <summary>
        /// The settings parameter hides the settings field of the same name; inside this method,
        /// reach the field with this.settings.
        /// </summary>
        public ValidateResult CreateSecureJob(SecureJob toCreate, Queue submittedTo, SystemSettings settings)
        {
            toCreate.SubmittedToQueueId = submittedTo.QueueId;
            return Jobs(db =>
            {
                db.SecureJobs.Add(toCreate);
                db.SaveChanges();
                return new ValidateResult();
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
            toUpdate.SubmissionStatus = PASecureSubmissionState.ReadyToRelease;
            Jobs(db =>
            {
                db.SecureJobs.Find(toUpdate.SecureJobId).SubmissionStatus = toUpdate.SubmissionStatus;
                return db.SaveChanges();
            });
        }

        /// <summary>
        /// userId and anonToken are both taken together, so anonymous jobs are tied to a user id
        /// through their token.
        /// </summary>
        public ValidateResult UpdateAnonymousJobsIdentity(int userId, string anonToken)
        {
            return null;
        }


        #endregion
        #region CRUD

        /// <summary>
        /// systemAction defaults to false, so a caller that leaves it out makes the delete count as
        /// an action by deletedBy.
        /// </summary>
        public ValidateResult DeleteSecureJob(SecureJob toDelete, AuthenticatedUser deletedBy, bool systemAction = false)
        {
            return Jobs(db =>
            {
                var job = db.SecureJobs.Find(toDelete.SecureJobId);
                if (job != null)
                {
                    db.SecureJobs.Remove(job);
                    db.SaveChanges();
                }
                return new ValidateResult();
            });
        }

        public ValidateResult DeleteSecureJobsForQueue(int queueId)
        {
            return null;
        }

        public SecureJob GetSecureJobById(int jobId)
        {
            return Jobs(db => db.SecureJobs.Find(jobId));
        }

        public bool IsPrintJobValid(int secureJobId)
        {
            var now = DateTime.Now;
            return Jobs(db => db.SecureJobs.Any(j => j.SecureJobId == secureJobId && j.DateExpires > now));
        }

        public SecureJob GetSecureJobByIdentifier(string jobIdentifier)
        {
            Guid identifier;
            // compared as read: the SQLite provider stores a Guid as a blob and binds it as text in a query
            return Guid.TryParse(jobIdentifier, out identifier) ? Jobs(db => db.SecureJobs.AsEnumerable().FirstOrDefault(j => j.JobIdentifier == identifier)) : null;
        }

        public SecureJob GetSecureJobByReleaseCode(string releaseCode)
        {
            return Jobs(db => db.SecureJobs.FirstOrDefault(j => j.ReleaseCode == releaseCode));
        }

        /// <summary>
        /// This and the next two overloads share a name; only the third takes paging info and
        /// reports a total count.
        /// </summary>
        public List<SecureJob> GetReleasableJobsForUser(int userId)
        {
            return Jobs(db => Releasable(db, userId).OrderBy(j => j.DateSubmitted).ToList());
        }

        public List<SecureJob> GetReleasableJobsForUser(int userId, ReleaseSortOption sortOption)
        {
            return null;
        }

        /// <summary>
        /// C# requires every out parameter to be assigned on all paths, so totalCount is set before
        /// returning; callers read it as the full match count, not the page size.
        /// </summary>
        public List<SecureJob> GetReleasableJobsForUser(int userId, PagingInfo pageInfo, out int totalCount)
        {
            totalCount = 0;
            return null;
        }

        public List<SecureJob> GetSecureJobsForQueue(int queueId)
        {
            return Jobs(db => db.SecureJobs.Where(j => j.SubmittedToQueueId == queueId).ToList());
        }

        /// <summary>
        /// The queue's expired jobs.
        /// </summary>
        public List<SecureCleanupJob> GetCleanupJobsForQueue(int queueId)
        {
            var now = DateTime.Now;
            return Jobs(db => db.SecureJobs.Where(j => j.SubmittedToQueueId == queueId && j.DateExpires <= now).ToList())
                .Select(j => new SecureCleanupJob { SecureJobId = j.SecureJobId, SubmittedToQueueId = j.SubmittedToQueueId, SubmittedByUserId = j.SubmittedByUserId, JobIdentifier = j.JobIdentifier })
                .ToList();
        }

        /// <summary>
        /// totalCount follows the same out-parameter rule; queueId narrows the search alongside the
        /// criteria and paging.
        /// </summary>
        public List<SecureJobListItem> SearchForSecureJobs(SecureJobSearchCriteria criteria, PagingInfo pageInfo, int queueId, out int totalCount)
        {
            // Every user's held jobs (a user or queue id of 0 takes all), newest first unless
            // sorted ascending; a page size of 0 lists them all.
            var now = DateTime.Now;
            var jobs = Jobs(db => (from j in db.SecureJobs
                                   where (criteria.SubmittedByUserId == 0 || j.SubmittedByUserId == criteria.SubmittedByUserId)
                                       && (criteria.SubmittedToQueueId == 0 || j.SubmittedToQueueId == criteria.SubmittedToQueueId)
                                       && (queueId == 0 || j.SubmittedToQueueId == queueId)
                                       && (!criteria.ReleasableOnly || (j.SubmissionStatus == PASecureSubmissionState.ReadyToRelease && j.DateExpires > now && j.ReleaseCount < j.MaxReleaseCount))
                                       && (!criteria.UseDateRange || (j.DateSubmitted >= criteria.FromUtcDate && j.DateSubmitted <= criteria.ToUtcDate))
                                   join u in db.Users on j.SubmittedByUserId equals u.UserId into submitters
                                   from u in submitters.DefaultIfEmpty()
                                   select new { Job = j, SubmittedBy = u.NetworkName }).ToList());
            totalCount = jobs.Count;
            var sorted = pageInfo != null && pageInfo.SortDirection == "ASC" ? jobs.OrderBy(j => j.Job.DateSubmitted) : jobs.OrderByDescending(j => j.Job.DateSubmitted);
            var page = pageInfo == null || pageInfo.PageSize <= 0 ? sorted : sorted.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize);
            return page.Select(j => new SecureJobListItem
            {
                SecureJobId = j.Job.SecureJobId, SubmittedBy = j.SubmittedBy, SubmittedByUserId = j.Job.SubmittedByUserId, SubmittedToQueueId = j.Job.SubmittedToQueueId,
                DocumentName = j.Job.DocumentName, TotalPageCount = j.Job.TotalPageCount, ReleaseCount = j.Job.ReleaseCount, MaxReleaseCount = j.Job.MaxReleaseCount,
                CanRelease = j.Job.IsReleaseable, DataType = j.Job.DataType, SubmissionStatus = j.Job.SubmissionStatus, DateSubmitted = j.Job.DateSubmitted, DateExpires = j.Job.DateExpires
            }).ToList();
        }

        /// <summary>
        /// totalCount is assigned before the return for the same reason as the other paged lookups.
        /// </summary>
        public List<SecureQueueJob> GetReleasableJobsForUserAndQueue(int userId, int releaseToQueueId, PagingInfo pageInfo, out int totalCount)
        {
            // The user's releasable jobs held at the queue, newest first unless sorted ascending;
            // a page size of 0 lists them all.
            var jobs = Jobs(db => Releasable(db, userId).Where(j => j.SubmittedToQueueId == releaseToQueueId).ToList());
            totalCount = jobs.Count;
            var sorted = pageInfo != null && pageInfo.SortDirection == "ASC" ? jobs.OrderBy(j => j.DateSubmitted) : jobs.OrderByDescending(j => j.DateSubmitted);
            var page = pageInfo == null || pageInfo.PageSize <= 0 ? sorted : sorted.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize);
            return page.Select(ToQueueJob).ToList();
        }

        private static SecureQueueJob ToQueueJob(SecureJob job)
        {
            return new SecureQueueJob { SecureJobId = job.SecureJobId, DocumentName = job.DocumentName, TotalPageCount = job.TotalPageCount, ReleasesRemaining = job.ReleasesRemaining, DateSubmitted = job.DateSubmitted };
        }

        /// <summary>
        /// This is the single-job form of GetReleasableJobsForUserAndQueue; the job is picked by
        /// secureJobId, not by identifier or release code.
        /// </summary>
        public SecureQueueJob GetReleasableJobForUserAndQueue(int userId, int releaseToQueueId, int secureJobId)
        {
            var job = Jobs(db => Releasable(db, userId).FirstOrDefault(j => j.SubmittedToQueueId == releaseToQueueId && j.SecureJobId == secureJobId));
            return job == null ? null : ToQueueJob(job);
        }

        public void DeleteCleanupJob(SecureCleanupJob toDelete)
        {
            DeleteSecureJob(new SecureJob { SecureJobId = toDelete.SecureJobId }, null, true);
        }
        #endregion

        /// <summary>
        /// The nullable return lets callers tell a queue with no release order apart from one that
        /// has a sort option.
        /// </summary>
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

        /// <summary>
        /// nowInQueueTime must be assigned before any return. DateTime.Now gives the server's local
        /// time, not UTC.
        /// </summary>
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
