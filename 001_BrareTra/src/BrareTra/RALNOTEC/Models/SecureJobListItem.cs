/*
 * Holds a submitted job's details and derives from them whether it is tied to a queue, how many
 * releases remain and its releasable state; both release checks read a MaxReleaseCount of zero as
 * no limit.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class SecureJobListItem
    {
        public int SecureJobId { get; set; }
        public string SubmittedBy { get; set; }
        public int SubmittedByUserId { get; set; }
        public string SubmittedToServer { get; set; }
        public string SubmittedToQueue { get; set; }
        public string SubmittedToPrintSpoolName { get; set; }
        public int SubmittedToQueueId { get; set; }
        public string DocumentName { get; set; }
        public int TotalPageCount { get; set; }
        public int ReleaseCount { get; set; }
        public int MaxReleaseCount { get; set; }
        public string CannotReleaseReason { get; set; }
        public bool CanRelease { get; set; }
        public PASecureJobDataType DataType { get; set; }

        /// <summary>
        /// A queue id of zero means no specific queue.
        /// </summary>
        public bool IsUniversal { get { return SubmittedToQueueId == 0; } }

        /// <summary>
        /// Zero max means unlimited and is reported as int.MaxValue; max 3 with 1 release gives 2,
        /// and the result goes negative if ReleaseCount passes the max.
        /// </summary>
        public int ReleasesRemaining { get { return MaxReleaseCount == 0 ? int.MaxValue : MaxReleaseCount - ReleaseCount; } }

        public PASecureSubmissionState SubmissionStatus { get; set; }
        public DateTime DateSubmitted { get; set; }
        public DateTime DateExpires { get; set; }

        public PASecureReleasableState ReleaseState
        {
            get
            {
                // Expiry is checked first, so an expired job reads as Expired even with releases
                // left; the comparison uses local time.
                if (DateExpires > DateTime.Now)
                {
                    // Uses <, so a job with ReleaseCount equal to MaxReleaseCount reads as
                    // exceeded, matching a ReleasesRemaining of zero.
                    if (MaxReleaseCount == 0 || ReleaseCount < MaxReleaseCount)
                        return PASecureReleasableState.Ready;
                    else
                        return PASecureReleasableState.MaxReleased;
                }
                else
                {
                    return PASecureReleasableState.Expired;
                }
            }
        }
    }
}
