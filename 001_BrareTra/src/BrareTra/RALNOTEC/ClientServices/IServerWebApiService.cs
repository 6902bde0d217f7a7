using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
	/// <summary>
	/// Operations one server uses to check and trigger another; the Refresh calls ask the target to
	/// reload its state immediately.
	/// </summary>
	public interface IServerWebApiService : IWebApiService
	{
		/// <summary>
		/// Tests to see if the server is available
		/// </summary>
		/// <returns>TaskResult indicating if the server is available</returns>
		Task<APIResult> PingAsync();

		/// <summary>
		/// Gets the ServerInfo object which contains information about the server
		/// including the software version
		/// </summary>
		/// <returns>ServerInfo object or null if the request could not be made</returns>
		Task<APIResult<ServerInfo>> GetInfoAsync();

		/// <summary>
		/// Tests to see whether the server account has access to the specified job path
		/// </summary>
		/// <param name="jobPath">path to test</param>
		/// <returns>TaskResult indicating whether the server can access the Jobs folder</returns>
		Task<APIResult> CanAccessJobsAsync(string jobPath);

        /// <summary>
        /// gets the current job statistics (active, queued, and processing counts) from the server
        /// </summary>
        /// <returns>ServerStatistics object with the counts picked up on the current thread</returns>
        Task<APIResult<ServerStatistics>> GetStatisticsAsync();

		/// <summary>
		/// forces an Basic Reader immediate refresh-reload of all local printers
		/// </summary>
		/// <returns>TaskResult indicating success or failure</returns>
		Task<APIResult> RefreshReadersAsync();

		/// <summary>
		/// forces a Spool Monitor immedidate refreh-reload of local printers
		/// </summary>
		/// <returns>TaskResult indicating success or failure</returns>
		Task<APIResult> RefreshSpoolMonitorAsync();
		
		/// <summary>
		/// forces an immediate refresh-reload of the server
		/// </summary>
		/// <returns>TaskResult indicating success or failure</returns>
		Task<APIResult> RefreshServerAsync();
		
		/// <summary>
		/// forces an immediate licensing refresh-reload
		/// </summary>
		/// <returns>TaskResult indicating success or failure</returns>
		Task<APIResult> RefreshLicensingAsync();

		/// <summary>
		/// forces an immediate refresh-reload of remote prink monitors
		/// </summary>
		/// <returns>TaskResult indicating success or failure</returns>
		Task<APIResult> RefreshRemotePrintMonitorAsync();

        /// <summary>
        /// Gets the QueueStatus for all queues configured for monitoring
        /// </summary>
        /// <returns>a List of QueueStatus objects or null if no queueus are monitored or the request could not be made</returns>
        Task<APIResult<List<QueueStatus>>> GetQueuesStatus();
	}
}
