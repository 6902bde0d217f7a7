namespace BrareTra.RALNOTEC.Server.Core.Models
{
    /// <summary>What the spool monitor holds: the release queues and the held jobs not yet released.</summary>
    public class SpoolStats
    {
        public int NumQueues { get; set; }
        public int NumUnreleasedSecureJobs { get; set; }
    }
}
