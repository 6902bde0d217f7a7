using System;
using System.Collections.Generic;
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
        {

        }

        public SecureService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory,
            IRuleService ruleService,
            IJobService jobService,
            INotificationService notificationService,
            ISettingsRetrieveService settingsService,
            IUserService userService)
        {
        }

        #region CRUD

        /// <summary>
        /// The settings parameter hides the settings field of the same name; inside this method,
        /// reach the field with this.settings.
        /// </summary>
        public ValidateResult CreateSecureJob(SecureJob toCreate, Queue submittedTo, SystemSettings settings)
        {
            return null;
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
            return null;
        }

        public ValidateResult DeleteSecureJobsForQueue(int queueId)
        {
            return null;
        }

        public SecureJob GetSecureJobById(int jobId)
        {
            return null;
        }

        public SecureJob GetSecureJobByIdentifier(string jobIdentifier)
        {
            return null;
        }

        public SecureJob GetSecureJobByReleaseCode(string releaseCode)
        {
            return null;
        }

        /// <summary>
        /// This and the next two overloads share a name; only the third takes paging info and
        /// reports a total count.
        /// </summary>
        public List<SecureJob> GetReleasableJobsForUser(int userId)
        {
            return null;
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
            return null;
        }

        public List<SecureCleanupJob> GetCleanupJobsForQueue(int queueId)
        {
            return null;
        }

        /// <summary>
        /// totalCount follows the same out-parameter rule; queueId narrows the search alongside the
        /// criteria and paging.
        /// </summary>
        public List<SecureJobListItem> SearchForSecureJobs(SecureJobSearchCriteria criteria, PagingInfo pageInfo, int queueId, out int totalCount)
        {
            totalCount = 0;
            return null;
        }

        /// <summary>
        /// totalCount is assigned before the return for the same reason as the other paged lookups.
        /// </summary>
        public List<SecureQueueJob> GetReleasableJobsForUserAndQueue(int userId, int releaseToQueueId, PagingInfo pageInfo, out int totalCount)
        {
            totalCount = 0;
            return null;
        }

        /// <summary>
        /// This is the single-job form of GetReleasableJobsForUserAndQueue; the job is picked by
        /// secureJobId, not by identifier or release code.
        /// </summary>
        public SecureQueueJob GetReleasableJobForUserAndQueue(int userId, int releaseToQueueId, int secureJobId)
        {
            return null;
        }

        public void DeleteCleanupJob(SecureCleanupJob toDelete)
        {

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
