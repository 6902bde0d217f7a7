namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Contains the operating statistics from a server
    /// </summary>
    public class ServerStatistics
    {
        /// <summary>
        /// Id of the SecureWareApi service
        /// </summary>
        public int ApiServerId { get; set; }
        /// <summary>
        /// Average time in ms to process a job (create thumbnails, etc.)
        /// </summary>
        public long AvgProcessJobTime { get; set; }
        /// <summary>
        /// Average time in ms for a client request for a job list
        /// </summary>
        public long AvgClientCallTime { get; set; }
        /// <summary>
        /// Average time in ms to release a job (by release code)
        /// </summary>
        public long AvgReleaseJobTime { get; set; }
        /// <summary>
        /// Last 5-second average for client requests per second
        /// </summary>
        public long ClientCallsPerSecond { get; set; }
        /// <summary>
        /// Last 5-minute average for session transactions per day
        /// </summary>
        public long ClientsServedPerDay { get; set; }
        /// <summary>
        /// Number of queues being monitored by this server instance
        /// </summary>
        public int NumQueues { get; set; }
        /// <summary>
        /// Number of secure jobs not yet released
        /// </summary>
        public int NumUnreleasedSecureJobs { get; set; }
    }
}
