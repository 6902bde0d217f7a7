using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A secure queue as the mobile submission reads it (MobileJobsController).
    /// </summary>
    public partial class Queue
    {
        /// <summary>The queue's id (at its server).</summary>
        [NotMapped]
        public int ServerQueueID { get { return QueueId; } }

        /// <summary>
        /// Whether a job the app asks to release at once is pushed to the queue; no queue setting
        /// stores it, so it holds what it is set to (false).
        /// </summary>
        [NotMapped]
        public bool SQOptionReleaseByUserApp { get; set; }
    }
}
