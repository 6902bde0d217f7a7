using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using Queue = BrareTra.RALNOTEC.Models.Queue;
using QueueGroup = BrareTra.RALNOTEC.Models.QueueGroup;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.Secure
{
    /// <summary>
    /// Handles held print jobs released to queues, immediately, by code, or in batches.
    /// </summary>
    public interface IReleaseService
    {
        List<ReleaseJob> GetReleaseJobsForServer(string serverName, bool pendingOnly);

        List<ReleaseJobListItem> GetReleaseJobItemsForSearch(ReleaseJobSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Resets release job status for every job belonging to the named server.
        /// </summary>
        void ResetReleaseJobStatus(string serverName);

        /// <summary>
        /// spoolJobId defaults to 0 when the spool job is not supplied.
        /// </summary>
        void UpdateReleaseJobStatus(int releaseJobId, FenvoVoJobStatus releaseStatus, int spoolJobId = 0);

        void DeleteReleaseJob(int releaseJobId);

        Task<Queue> GetReleaseDestinationAsync(Queue submittedTo, SecureJob toRelease, IWebApiServiceFactory webApiFactory);

        Task<ReleaseJobResult> ReleaseJobImmediatelyAsync(SecureJob toRelease, Queue submittedTo, AuthenticatedUser currentUser, string webApiAuthToken = null, IWebApiServiceFactory webApiFactory = null);

        /// <summary>
        /// compatibilityGroup is passed by ref, so the call can replace the caller's group.
        /// </summary>
        ReleaseJobResult ReleaseJob(SecureJob toRelease, Queue releaseTo, AuthenticatedUser user, ref QueueGroup compatibilityGroup, bool ignoreCompatibility = false, bool sendReleaseNotification = false, bool isReleasedByAdmin = false);

        /// <summary>
        /// allowAnonymous controls whether a code can release a job for an anonymous user.
        /// </summary>
        ReleaseJobResult ReleaseJobForCode(string releaseCode, Queue releaseTo, AuthenticatedUser user, bool allowAnonymous, bool ignoreCompatibility = false);

        ReleaseJobResult ReleaseMultipleJobs(List<int> jobIds, Queue releaseTo, AuthenticatedUser user, bool ignoreCompatibility = false);

        ReleaseJobResult ReleaseMultipleJobs(List<SecureJob> jobList, Queue releaseTo, AuthenticatedUser user, bool ignoreCompatibility = false);

        /// <summary>
        /// Number of days before held jobs are cleaned up automatically.
        /// </summary>
        int GetAutoCleanupDays();

        /// <summary>
        /// A mobile job to be released as it comes in: its queue must be online.
        /// </summary>
        ValidateResult SecurePreflightCheckReleaseImmediately(SecureJob toRelease, Queue submittedTo);

        /// <summary>
        /// The check's result, refused when the job can't be released now (ReleaseImmediatelyResult).
        /// </summary>
        ValidateResult ReleaseImmediatelyCheckForPAJobSecurity(ValidateResult check, SecureJob toRelease);

        /// <summary>
        /// Whether a job can be released now for the initiator (a user's e-mail address): the user
        /// must be known and active (else 404, Cancel).
        /// </summary>
        Task<APIResult<ReleaseJobResult>> ReleaseJobAsync(string releaseInitiator);

    }
}
