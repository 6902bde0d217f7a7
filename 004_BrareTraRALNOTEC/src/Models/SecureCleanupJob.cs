using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// SecureCleanupJob is used to store details that instruct secure deletion to delete specific secure file attachments..
    /// </summary>
    public class SecureCleanupJob
    {
        /// <summary>
        /// Primary key by Entity Framework's convention of a property named after the class with an
        /// Id suffix, since no Key attribute is applied.
        /// </summary>
        public int SecureJobId { get; set; }

        /// <summary>
        /// This is the QueueId that is currently attached to the submitted to queue (holding queue for the job)
        /// </summary>
        public int SubmittedToQueueId { get; set; }

        /// <summary>
        /// This is the UserId of the person that submitted the job to the queue.
        /// </summary>
        public int SubmittedByUserId { get; set; }

        /// <summary>
        /// This is the UserName the person that submitted the job to the queue.
        /// </summary>
        public string SubmittedByUserName { get; set; }

        /// <summary>
        /// This is the unique identifier of the job.
        /// </summary>
        public Guid JobIdentifier { get; set; }

        /// <summary>
        /// Excluded from the mapped columns, and its setter is private, so nothing shown here fills
        /// it; only JobDetailsStorage is saved to the database.
        /// </summary>
        [NotMapped]
        public JobSubmission JobDetails { get; private set; }

        /// <summary>
        /// Get or set the CleanupType that defines what is being cleaned upp
        /// </summary>
        public SecureCleanupType CleanupType { get; set; }

        /// <summary>
        /// This is the data that we want to store in the database.
        /// </summary>
        protected internal byte[] JobDetailsStorage { get; set; }
    }
}
