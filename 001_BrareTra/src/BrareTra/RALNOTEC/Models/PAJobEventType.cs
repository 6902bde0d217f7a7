/*
 * Events in a job's life: secure submission, deletion, release and cancellation, printing, pending
 * states and disconnected jobs.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAJobEventType
    {
        SecureJobSubmitted = 0,
        SecureJobUserDeleted,
        SecureJobSystemDeleted,
        SecureJobReleased,
        SecureJobReleasedPending,
        JobCancelledRules,
        JobPrinted,
        JobPrintedPending,
        SecureJobReleaseCancelled,
        DisconnectedJob,
        DisconnectedPendingJob
    }
}
