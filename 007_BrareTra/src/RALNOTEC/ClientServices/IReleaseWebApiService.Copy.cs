/*
 * Adds queue-level calls for a release client on top of the release-job operations: clearing a
 * queue's jobs, reading queues, and fetching a job's payload into a Stream the caller supplies.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    public interface IReleaseWebApiService : IWebApiService, IReleaseJobWebApiService
    {
        Task<APIResult> DeleteJobsForQueueAsync(int queueId);
        Task<APIResult> GetPayloadForJobAsync(string jobIdentifier, Stream destination);

        Task<APIResult<ReleaseQueue>> GetReleaseQueueAsync(int queueId);
        Task<APIResult<List<ReleaseQueue>>> GetReleaseQueuesForUserAsync();
    }
}
