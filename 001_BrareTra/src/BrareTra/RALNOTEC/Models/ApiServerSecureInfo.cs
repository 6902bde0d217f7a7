namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Used for providing information about secure prints, queues on print servers.
    /// </summary>
    public class ApiServerSecureInfo
    {
        /// <summary>
        /// Number of print queues on the print server.
        /// </summary>
        public int NumQueues { get; set; }

        /// <summary>
        /// Number of held secure jobs that have not been released yet.
        /// </summary>
        public int NumUnreleasedSecureJobs { get; set; }
    }
}
