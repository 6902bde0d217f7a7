/*
 * Holds filters for searching secure jobs: submitting user and queue ids, a releasable-only flag,
 * and a UTC date range that is on by default.
 */
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class SecureJobSearchCriteria
    {
        public int SubmittedByUserId { get; set; } = 0;
        public int SubmittedToQueueId { get; set; } = 0;
        public bool ReleasableOnly { get; set; } = true;

        public bool UseDateRange { get; set; } = true;
        public DateTime FromUtcDate { get; set; }
        public DateTime ToUtcDate { get; set; }
    }
}
