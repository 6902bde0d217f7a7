using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// The available results of a station task.
    /// </summary>
    public enum PATaskResultState
    {
        /// <summary>
        /// Successful station task.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Station task ran to its end: a success.
        /// </summary>
        Completed = Success,

        /// <summary>
        /// Station task was completed with some errors.
        /// </summary>
        SuccessWithErrors = 1,

        /// <summary>
        /// Station task failed.
        /// </summary>
        Failed = 2,

        /// <summary>
        /// Station task failed (Failed).
        /// </summary>
        Failure = Failed,

        /// <summary>
        /// Station task failed: its settings or destination did not validate.
        /// </summary>
        ValidationFailed = Failed,

        /// <summary>
        /// Station task failed on an exception.
        /// </summary>
        Errored = Failed,

        /// <summary>
        /// Station task failed on an exception (Errored).
        /// </summary>
        Faulted = Failed,

        /// <summary>
        /// Station task was cancelled.
        /// </summary>
        Cancelled = 3
    }
}
