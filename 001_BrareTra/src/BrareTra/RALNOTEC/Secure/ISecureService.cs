using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using Queue = BrareTra.RALNOTEC.Models.Queue;

namespace BrareTra.RALNOTEC.Secure
{
    /// <summary>
    /// Stores, searches and deletes held secure jobs and their cleanup entries.
    /// </summary>
    public interface ISecureService
    {
        /// <summary>
        /// settings is optional and defaults to null.
        /// </summary>
        ValidateResult CreateSecureJob(SecureJob toCreate, Queue submittedTo, SystemSettings settings = null);

        ValidateResult UpdateReleaseOptions(SecureJob toUpdate, SecureSettings secureSettings);

        /// <summary>
        /// Assigns anonymous jobs from submittedFrom to the given user.
        /// </summary>
        ValidateResult UpdateAnonymousJobsIdentity(int userId, string submittedFrom);

        void UpdatePayloadAvailable(SecureJob toUpdate, Authentication.AuthenticatedUser user);

        ValidateResult UpdateCustomFields(SecureJob toUpdate, List<CustomFieldValue> fieldValues);

        /// <summary>
        /// The held job's job (by its id) gets the custom field values given; null when it has no
        /// job or they aren't saved.
        /// </summary>
        Job UpdateJobCustomFields(int? jobId, IEnumerable<CustomFieldValue> fieldValues);

        /// <summary>
        /// systemAction marks deletions done by the system rather than by deletedBy.
        /// </summary>
        ValidateResult DeleteSecureJob(SecureJob toDelete, Authentication.AuthenticatedUser deletedBy, bool systemAction);

        ValidateResult DeleteSecureJobsForQueue(int queueId);

        void DeleteCleanupJob(SecureCleanupJob toDelete);

        SecureJob GetSecureJobById(int jobId);

        /// <summary>
        /// The held job a release or delete request names: refused (not found) when no job has the id; with
        /// validateOnly the answer says only whether it is there, without the job.
        /// </summary>
        APIResult<SecureJob> ValidateReleaseRequest(int secureJobId, bool validateOnly = false);

        /// <summary>
        /// True when the held job is still stored and has not expired.
        /// </summary>
        bool IsPrintJobValid(int secureJobId);

        SecureJob GetSecureJobByIdentifier(string jobIdentifier);

        SecureJob GetSecureJobByReleaseCode(string releaseCode);

        /// <summary>
        /// Null when no release order is set for the queue.
        /// </summary>
        ReleaseSortOption? GetReleaseOrderByQueueId(int submittedToQueueId);

        SecureQueueJob GetReleasableJobForUserAndQueue(int userId, int releaseToQueueId, int secureJobId);

        List<SecureJobListItem> SearchForSecureJobs(SecureJobSearchCriteria criteria, PagingInfo pageInfo, int queueId, out int totalCount);

        List<SecureJob> GetSecureJobsForQueue(int queueId);

        List<SecureCleanupJob> GetCleanupJobsForQueue(int queueId);

        List<SecureJob> GetReleasableJobsForUser(int userId);

        List<SecureJob> GetReleasableJobsForUser(int userId, ReleaseSortOption sortOption);

        List<SecureJob> GetReleasableJobsForUser(int userId, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// totalCount is the count before the page is applied.
        /// </summary>
        List<SecureQueueJob> GetReleasableJobsForUserAndQueue(int userId, int releaseToQueueId, PagingInfo pageInfo, out int totalCount);
    }
}
