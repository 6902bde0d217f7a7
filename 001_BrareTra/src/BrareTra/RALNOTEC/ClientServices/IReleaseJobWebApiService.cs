#region Using Statements
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
#endregion Using Statements

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Every operation acts for the authorized user, so a job the user is not allowed to touch
    /// gives an error result rather than succeeding.
    /// </summary>
    public interface IReleaseJobWebApiService : IWebApiService
    {
        /// <summary>
        /// Deletes a release job
        /// </summary>
        /// <param name="jobId">ID of the job to delete</param>
        /// <returns>APIResult indicating success or failure</returns>
        Task<APIResult> DeleteJobAsync(int jobId);

        /// <summary>
        /// Deletes multiple release jobs
        /// Only the first job that is not authorized to the user will return an error result
        /// The rest of the jobs will be deleted
        ///     (for example, if there are three jobs and the first job is not authorized to the user,
        ///     the second and third jobs will be deleted, but an error result will be returned)
        /// </summary>
        /// <param name="jobIds">IDs of the jobs to delete</param>
        /// <returns>APIResult indicating success or failure</returns>
        Task<APIResult> DeleteJobsAsync(List<int> jobIds);

        /// <summary>
        /// Deletes all release jobs eligible for the user.
        /// </summary>
        /// <returns>APIResult indicating success or failure</returns>
        Task<APIResult> DeleteAllJobsForUserAsync();

        /// <summary>
        /// Gets the total number of eligible release jobs for the user
        /// </summary>
        /// <returns>APIResult object with the integer value</returns>
        Task<APIResult<int>> GetReleaseJobCountForUserAsync();

        /// <summary>
        /// Gets an individual release job
        /// </summary>
        /// <param name="releaseToQueueId">ID of the Release To Queue</param>
        /// <param name="secureJobId">ID of the release job</param>
        /// <returns>APIResult object with the SecureQueueJob</returns>
        Task<APIResult<SecureQueueJob>> GetReleasableJobForUserAndQueueAsync(int releaseToQueueId, int secureJobId);

        /// <summary>
        /// Gets a potentially paged list of releasable jobs for the user
        /// </summary>
        /// <param name="releaseToQueueId">ID of the Release To Queue</param>
        /// <param name="pageSize">Number of records per page, 0 for all</param>
        /// <param name="pageIndex">Index of page</param>
        /// <param name="sortAsc">Sort order of the list for SubmitTime. True for Ascending (default is descending)</param>
        /// <returns>APIResult object with the ReleaseJobList object</returns>
        Task<APIResult<ReleaseJobList>> GetReleasableJobsForUserAndQueueAsync(int releaseToQueueId, int pageSize = 0, int pageIndex = 0, bool sortAsc = false);

        /// <summary>
        /// Releases the job that the specified code belongs to
        /// </summary>
        /// <param name="releaseToQueueId">ID of the Release To Queue</param>
        /// <param name="releaseCode">the release code</param>
        /// <returns>APIResult object with the ReleaseJobResult object</returns>
        Task<APIResult<ReleaseJobResult>> AnonymousReleaseJobForCodeAsync(int releaseToQueueId, string releaseCode);

        /// <summary>
        /// Releases the jobs that the specified code belongs to
        /// </summary>
        /// <param name="releaseToQueueId">ID of the Release To Queue</param>
        /// <param name="releaseCode">the release code</param>
        /// <returns>APIResult object with the ReleaseJobResult object</returns>
        Task<APIResult<ReleaseJobResult>> ReleaseJobForCodeAsync(int releaseToQueueId, string releaseCode);

        /// <summary>
        /// Releases an individual job
        /// </summary>
        /// <param name="secureJobId">ID of the release job</param>
        /// <param name="releaseToQueueId">ID of the Release To Queue</param>
        /// <param name="ignoreCompatibility">true to ignore all checks for compatibility with the release printer</param>
        /// <returns>APIResult object with the ReleaseJobResult object</returns>
        Task<APIResult<ReleaseJobResult>> ReleaseJobForUserAsync(int secureJobId, int releaseToQueueId, bool ignoreCompatibility = false, bool sendReleaseNotification = false);

        /// <summary>
        /// Releases all eligible jobs
        /// </summary>
        /// <param name="releaseToQueueId">ID of the Release To Queue</param>
        /// <returns>APIResult object with a list of ReleaseJobResult objects</returns>
        Task<APIResult<ReleaseJobResult>> ReleaseAllJobsForUserAsync(int releaseToQueueId);

        /// <summary>
        /// Releases a selected list of jobs
        /// </summary>
        /// <param name="secureJobIds">list of IDs of the release jobs</param>
        /// <param name="releaseToQueueId">ID of the Release To Queue</param>
        /// <returns>APIResult object with a list of ReleaseJobResult objects</returns>
        Task<APIResult<ReleaseJobResult>> ReleaseJobsForUserAsync(List<int> secureJobIds, int releaseToQueueId);
    }
}
