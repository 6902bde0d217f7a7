using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BrareTra.Common;

namespace BrareTra.RALNOTEC.Models {
    /// <summary>
    /// OrphanSecureJob is used to store details for files that should be deleted
    /// </summary>
    public class OrphanSecureJob {
        /// <summary>
        /// Primary key by Entity Framework's naming convention; the record holds only the queue and
        /// job identifier, with no submitting user or stored job details.
        /// </summary>
        public int OrphanSecureJobId { get; set; }

        /// <summary>
        /// This is the QueueId that is currently attached to the submitted to queue (holding queue for the job)
        /// </summary>
        public int SubmittedToQueueId { get; set; }

        /// <summary>
        /// This is the unique identifier of the job.
        /// </summary>
        public Guid JobIdentifier { get; set; }
    }
}
