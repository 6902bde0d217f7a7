/*
 * Carries secure-job search filters: submitting user, queue, a releasable-only flag and a UTC date
 * range switched by a flag.
 */
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class SecureJobSearchCriteria
    {
        public int SubmittedByUserId { get; set; }
        public int SubmittedToQueueId { get; set; }

        public bool ReleasableOnly { get; set; }

        public bool UseDateRange { get; set; }
        public DateTime FromUtcDate { get; set; }
        public DateTime ToUtcDate { get; set; }
    }
}
