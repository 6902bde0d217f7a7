/*
 * Wraps the info and queue routes of another API server: reads go through GetFromUrlAsync with the
 * model type expected back, and every refresh goes through PutToUrlAsync with only a URL. Each
 * method builds an absolute Uri by appending its route text straight onto API_SERVICE_URL, and the
 * constructor only hands uri to the base class.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Checks and refreshes another API server through its printapi/info and printapi/queues routes.
    /// </summary>
    public class ServerWebApiService : BaseAPIService, IServerWebApiService
    {
        public ServerWebApiService(string uri)
            : base(uri)
        {
        }

        public async Task<APIResult> PingAsync()
        {
            // Asks for object, so the reply body is not read into any model type here.
            return await GetFromUrlAsync<object>(new Uri(API_SERVICE_URL + "info/ping")).ConfigureAwait(false);
        }

        public Task<APIResult<ServerInfo>> GetInfoAsync()
        {
            return GetFromUrlAsync<ServerInfo>(new Uri(API_SERVICE_URL + "info/get"));
        }

        public async Task<APIResult> CanAccessJobsAsync(string jobPath)
        {
            // A null path is sent as an empty value, and escaping keeps path characters intact as
            // one query value, for example \\srv\jobs becomes %5C%5Csrv%5Cjobs.
            return await GetFromUrlAsync<object>(new Uri(API_SERVICE_URL + "info/canaccessjobs?jobsPath=" + Uri.EscapeDataString(jobPath ?? string.Empty))).ConfigureAwait(false);
        }

        public Task<APIResult<ServerStatistics>> GetStatisticsAsync()
        {
            return GetFromUrlAsync<ServerStatistics>(new Uri(API_SERVICE_URL + "info/stats"));
        }

        public Task<APIResult> RefreshReadersAsync()
        {
            // Refresh calls send a PUT with no payload argument and return only the untyped
            // result.
            return PutToUrlAsync(new Uri(API_SERVICE_URL + "queues/readers"));
        }

        public Task<APIResult> RefreshSpoolMonitorAsync()
        {
            return PutToUrlAsync(new Uri(API_SERVICE_URL + "info/spoolmonitor"));
        }

        public Task<APIResult> RefreshServerAsync()
        {
            return PutToUrlAsync(new Uri(API_SERVICE_URL + "info/server"));
        }

        public Task<APIResult> RefreshLicensingAsync()
        {
            return PutToUrlAsync(new Uri(API_SERVICE_URL + "info/licensing"));
        }

        public Task<APIResult> RefreshRemotePrintMonitorAsync()
        {
            return PutToUrlAsync(new Uri(API_SERVICE_URL + "info/remoteprintmonitor"));
        }

        /// <summary>
        /// Returns each queue with only its Id and Name, as QueueStatus declares.
        /// </summary>
        public Task<APIResult<List<QueueStatus>>> GetQueuesStatus()
        {
            return GetFromUrlAsync<List<QueueStatus>>(new Uri(API_SERVICE_URL + "queues/status"));
        }
    }

    /// <summary>
    /// A release queue as printapi/queues/status lists it.
    /// </summary>
    public class QueueStatus
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
