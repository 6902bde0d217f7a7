#region Using Statements
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
#endregion Using Statements

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Adds queue-level and payload operations on top of the per-user release contract.
    /// </summary>
    public interface IReleaseWebApiService : IReleaseJobWebApiService, IWebApiService
    {
        /// <summary>
        /// Deletes all release jobs for the specified queue
        /// </summary>
        /// <param name="queueId">ID of the queue to delete release jobs for</param>
        /// <returns>APIResult indicating success or failure</returns>
        Task<APIResult> DeleteJobsForQueueAsync(int queueId);

        /// <summary>
        /// Gets the payload, or page image, of a job.
        /// Indicate GetPayload in the Settings if you want the payload to be downloaded
        /// </summary>
        /// <param name="jobIdentifier">Identifier of the job to get the payload for</param>
        /// <param name="destination">Stream to write the job to</param>
        /// <returns>TaskResult indicating success or failure</returns>
        Task<APIResult> GetPayloadForJobAsync(string jobIdentifier, Stream destination);

		/// <summary>
		/// Gets information about a Release Queue
		/// </summary>
		/// <param name="queueId">ID of the Release Queue</param>
		/// <returns>ReleaseQueue object with the Release Queue information or a new instance of ReleaseQueue if the queueId parameter was not valid</returns>
		Task<APIResult<ReleaseQueue>> GetReleaseQueueAsync(int queueId);

        /// <summary>
        /// Gets a list of Release Queues that the user can release to
        /// </summary>
        /// <returns>List of ReleaseQueue objects</returns>
        Task<APIResult<List<ReleaseQueue>>> GetReleaseQueuesForUserAsync();

        /// <summary>
        /// Gets the queue the service was made for (IWebApiServiceFactory.GetReleaseWebService), with its health
        /// </summary>
        /// <returns>APIResult with the ReleaseQueue; without content when the server could not be asked</returns>
        Task<APIResult<ReleaseQueue>> QueueHealth();

        /// <summary>
        /// Releases the held jobs of a release code to the queue, for the user the service was authorized for
        /// </summary>
        /// <param name="queueId">ID of the Release To Queue</param>
        /// <param name="releaseCode">the release code</param>
        /// <returns>ReleaseToQueueResult with the released jobs, or the message and reason of a release that released none</returns>
        Task<ReleaseToQueueResult> ReleaseJobToQueueAsync(int queueId, string releaseCode);

        /// <summary>
        /// Releases a held job of the user the service was authorized for to the queue
        /// </summary>
        /// <param name="queueId">ID of the Release To Queue</param>
        /// <param name="jobId">ID of the held job</param>
        /// <returns>ReleaseToQueueResult with the released job, or the message and reason of a release that released none</returns>
        Task<ReleaseToQueueResult> ReleaseJobToQueueAsync(int queueId, int jobId);

        /// <summary>
        /// Releases every held job of the user the service was authorized for to the queue
        /// </summary>
        /// <param name="queueId">ID of the Release To Queue</param>
        /// <returns>ReleaseToQueueResult with the released jobs (none when none was held)</returns>
        Task<ReleaseToQueueResult> ReleaseJobsToQueueAsync(int queueId);

        /// <summary>
        /// Cancels a held job of the user the service was authorized for: it is deleted and never released
        /// </summary>
        /// <param name="queueId">ID of the queue the job is held for</param>
        /// <param name="jobId">ID of the held job</param>
        /// <returns>APIResult indicating success or failure</returns>
        Task<APIResult> ReleaseJobToJobCancelledAsync(int queueId, int jobId);
	}
}
