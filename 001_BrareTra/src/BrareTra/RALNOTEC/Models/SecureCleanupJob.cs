/*
 * Describes a secure job queued for cleanup. Its submission details are kept as bytes in
 * JobDetailsStorage, and every read of JobDetails runs them through Decrypt into a new
 * JobSubmission.
 */
namespace BrareTra.RALNOTEC.Models
{
    using System;

    public class SecureCleanupJob
    {
        public int SecureJobId { get; set; }
        public int SubmittedToQueueId { get; set; }
        public int SubmittedByUserId { get; set; }
        public string SubmittedByUserName { get; set; }
        public Guid JobIdentifier { get; set; }
        public JobSubmission JobDetails => new JobSubmission().Decrypt<JobSubmission>(this.JobDetailsStorage);
        public SecureCleanupType CleanupType { get; set; }

        protected internal byte[] JobDetailsStorage { get; set; }
    }
}
