using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// Result returned by task implementations on PATask.ExecuteAsync.
    /// </summary>
    public class PATaskResult
    {
        private PATaskResultState _state;
        private string _message;

        public PATaskResult() { }

        public PATaskResult(PATaskResultState state) { _state = state; }

        /// <summary>
        /// Resulting state enum for the task.
        /// </summary>
        public PATaskResultState State { get { return _state; } set { _state = value; } }

        /// <summary>
        /// Status message - typically only set for failed tasks.
        /// </summary>
        public string Message { get { return _message; } set { _message = value; } }

        /// <summary>
        /// Determines if the task was a success.
        /// </summary>
        public bool Success { get { return _state == PATaskResultState.Success; } }

        /// <summary>
        /// Determines if the task results in the cancelled state. Task will not be rescheduled
        /// if cancelled.
        /// </summary>
        public bool IsCancelled { get { return _state == PATaskResultState.Cancelled; } }

        /// <summary>
        /// When the task started and ended.
        /// </summary>
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// The single messages of a failed validation, beside the result's Message.
        /// </summary>
        public System.Collections.Generic.List<string> ValidationMessages { get; } = new System.Collections.Generic.List<string>();

        /// <summary>
        /// A successful result with its message.
        /// </summary>
        public static PATaskResult CreateSuccessResult(string message)
        {
            return new PATaskResult(PATaskResultState.Success) { Message = message };
        }
    }

    /// <summary>
    /// Extension methods related to the task type and state enums.
    /// </summary>
    public static class PATaskResultStateExtensions
    {
        /// <summary>
        /// Converts the enum value to the appropriate PATaskState value.
        /// </summary>
        public static PATaskState ToTaskState(this PATaskResultState resultState)
        {
            switch (resultState)
            {
                case PATaskResultState.Success:
                    return PATaskState.Successful;
                case PATaskResultState.Cancelled:
                    return PATaskState.Cancelled;
                case PATaskResultState.Failed:
                    return PATaskState.Unsuccessful;
                default:
                    // Any result state outside these three cannot be mapped to a task state and
                    // throws rather than returning a default.
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Simple method for determining the result state and message for tasks. Uses the standard
        /// pattern for determining results for multi-item tasks: if all fail, the task fails; if
        /// cancelled before any item succeeded, the task is cancelled; otherwise it succeeds.
        /// </summary>
        /// <param name="cancelRequested">Whether a cancel was requested.</param>
        /// <param name="successCount">Number of successful items.</param>
        /// <param name="errorCount">Number of failures.</param>
        /// <param name="maxErrorCount">Maximum number of errors before a task fails out immediately.</param>
        public static PATaskResultState DetermineState(bool cancelRequested, int successCount,
            int errorCount, int maxErrorCount = Int32.MaxValue)
        {
            // A failure is reported when the error cap is hit, even after a cancel request, or
            // when nothing succeeded and at least one item failed without a cancel. For example, 0
            // successes and 3 errors with no cancel gives Failed, and 5 errors with a cap of 5
            // gives Failed whatever the other counts.
            if (errorCount >= maxErrorCount || (successCount == 0 && errorCount > 0 && cancelRequested == false))
            {
                return PATaskResultState.Failed;
            }
            if (cancelRequested)
            {
                // After a cancel request, any success at all makes the run count as succeeded, so
                // 2 successes and 1 error with a cancel gives Success, while 0 successes and 0
                // errors with a cancel gives Cancelled.
                return (successCount == 0 ? PATaskResultState.Cancelled : PATaskResultState.Success);
            }
            // This is also reached with zero successes and zero errors and no cancel, so an empty
            // run counts as a success.
            return PATaskResultState.Success;
        }
    }
}
