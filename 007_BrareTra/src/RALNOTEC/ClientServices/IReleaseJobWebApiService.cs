/*
 * Declares the release-job calls that both copier and release clients inherit: deleting, counting,
 * listing and releasing a user's held jobs into a release queue. Each call returns an APIResult,
 * typed where a count, a job, a list or a release outcome comes back.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    public interface IReleaseJobWebApiService : IWebApiService
    {
        Task<APIResult> DeleteJobAsync(int jobId);
        Task<APIResult> DeleteJobsAsync(List<int> jobIds);
        Task<APIResult> DeleteAllJobsForUserAsync();

        Task<APIResult<int>> GetReleaseJobCountForUserAsync();
        Task<APIResult<SecureQueueJob>> GetReleasableJobForUserAndQueueAsync(int releaseToQueueId, int secureJobId);
        /// <summary>
        /// The paging and sort arguments are optional; when they are omitted, pageSize and
        /// pageIndex are 0 and sortAsc is false.
        /// </summary>
        Task<APIResult<ReleaseJobList>> GetReleasableJobsForUserAndQueueAsync(int releaseToQueueId, int pageSize = 0, int pageIndex = 0, bool sortAsc = false);
        Task<APIResult<ReleaseJobResult>> AnonymousReleaseJobForCodeAsync(int releaseToQueueId, string releaseCode);
        Task<APIResult<ReleaseJobResult>> ReleaseJobForCodeAsync(int releaseToQueueId, string releaseCode);
        /// <summary>
        /// ignoreCompatibility and sendReleaseNotification both default to false.
        /// </summary>
        Task<APIResult<ReleaseJobResult>> ReleaseJobForUserAsync(int secureJobId, int releaseToQueueId, bool ignoreCompatibility = false, bool sendReleaseNotification = false);
        Task<APIResult<ReleaseJobResult>> ReleaseAllJobsForUserAsync(int releaseToQueueId);
        Task<APIResult<ReleaseJobResult>> ReleaseJobsForUserAsync(List<int> secureJobIds, int releaseToQueueId);

    }
}
