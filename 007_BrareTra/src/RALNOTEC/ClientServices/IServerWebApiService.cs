/*
 * Declares server administration calls: ping, information, job-path access and statistics checks,
 * queue status, and a set of refresh requests that return only a plain APIResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    public interface IServerWebApiService : IWebApiService
    {
        Task<APIResult> PingAsync();
        Task<APIResult<ServerInfo>> GetInfoAsync();
        Task<APIResult> CanAccessJobsAsync(string jobPath);
        Task<APIResult<ServerStatistics>> GetStatisticsAsync();
        Task<APIResult> RefreshReadersAsync();
        Task<APIResult> RefreshSpoolMonitorAsync();
        Task<APIResult> RefreshServerAsync();
        Task<APIResult> RefreshLicensingAsync();
        Task<APIResult> RefreshRemotePrintMonitorAsync();
        /// <summary>
        /// This name has no Async suffix, unlike the other members, though it also returns a Task.
        /// </summary>
        Task<APIResult<List<QueueStatus>>> GetQueuesStatus();

    }
}
