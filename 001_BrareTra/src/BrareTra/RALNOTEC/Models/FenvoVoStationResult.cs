/*
 * Two enums: FenvoVoJobResult's outcomes and FenvoVoJobStatus's job states, from pending through
 * printing to complete or failed.
 */
using System.ComponentModel.DataAnnotations;
namespace BrareTra.RALNOTEC.Models
{
    public enum FenvoVoJobResult
    {
        Success = 0,
        Cancel,
        CancelWithMessage,
        NotReady
    }

    public enum FenvoVoJobStatus
    {
        Pending = 0,
        Preparing,
        Queued,
        Printing,
        Paused,
        Complete,
        QueueFailed,
        RetriesExceeded
    }
}
