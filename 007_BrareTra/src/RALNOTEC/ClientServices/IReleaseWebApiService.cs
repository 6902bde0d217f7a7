/*
 * Declares the release-queue client contract: it adds payload download, queue lookup by id or for
 * the current user, and queue job deletion to the inherited job service.
 */
using BrareTra.RALNOTEC.Contracts.ReleaseQueues;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
    public interface IReleaseWebApiService : IReleaseJobWebApiService
    {
        /// <summary>
        /// Writes the job payload into the stream the caller supplies.
        /// </summary>
        Task<APIResult> GetPayloadForJobAsync(string jobIdentifier, Stream destination);

        Task<APIResult<ReleaseQueue>> GetReleaseQueueAsync(int queueId);

        Task<APIResult<List<ReleaseQueue>>> GetReleaseQueuesForUserAsync();


        Task<APIResult> DeleteJobsForQueueAsync(int queueId);
    }
}
