using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.Models
{
    //============================================================
    /// <summary>
    /// Extensions to the Task State class.
    /// </summary>
    //============================================================
    public static class PATaskStateExtensions
    {
        #region Public Extension Methods

        //============================================================
        // TASK STATE EXTENSION: CanTransitionTo
        /// <summary>
        /// Used to validate that we can change to the given task status.
        /// </summary>
        //============================================================
        public static bool CanTransitionTo(this PATaskState fromState, PATaskState toState)
        {
            // Staying in the current state is always allowed, because the list starts with
            // fromState.
            var validStates = new List<PATaskState> { fromState };
            switch (fromState)
            {
                // We can go to these states
                case PATaskState.New:
                    {
                        validStates.Add(PATaskState.Processing);
                        break;
                    }
                case PATaskState.Queued:
                    {
                        validStates.Add(PATaskState.Processing);
                        break;
                    }
                case PATaskState.Received:
                case PATaskState.Processing:
                case PATaskState.Processed:
                case PATaskState.Routing:
                    {
                        // Received, Processing, Processed and Routing are all running states, so
                        // Abort is always allowed from them.
                        if (fromState.IsRunningState())
                        {
                            validStates.Add(PATaskState.Abort);
                        }
                        validStates.Add(PATaskState.Failed);
                        validStates.Add(PATaskState.Error);
                        validStates.Add(PATaskState.Success);
                        // A running task may also move on to Routing.
                        validStates.Add(PATaskState.Routing);
                        break;
                    }
                // Abort is a request, and it can only move on to Aborted.
                case PATaskState.Abort:
                    {
                        validStates.Add(PATaskState.Aborted);
                        break;
                    }
                case PATaskState.Aborted:
                    {
                        break;
                    }
                // Completion states allow no move except staying put.
                case PATaskState.Failed:
                case PATaskState.Error:
                case PATaskState.Success:
                case PATaskState.Cancelled:
                    {
                        break;
                    }
                // Delivery steps follow the order Requeued, NotifyReceived, then Delivered or
                // DeliveryError.
                case PATaskState.Requeued:
                    {
                        validStates.Add(PATaskState.NotifyReceived);
                        break;
                    }
                case PATaskState.NotifyReceived:
                    {
                        validStates.Add(PATaskState.Delivered);
                        validStates.Add(PATaskState.DeliveryError);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // Any state without a case, such as Delivered, matches only itself.
            return validStates.Contains(toState);
        }

        //============================================================
        // TASK STATE EXTENSION: IsCompletionState
        /// <summary>
        /// Checks to see if the task state is a completion state.
        /// </summary>
        //============================================================
        public static bool IsCompletionState(this PATaskState state)
        {
            return CompletionStates.Contains(state);
        }

        //============================================================
        /// <summary>
        /// Returns a list of states that are indicative of a task
        /// that's running: Received, Processing, Processed, and Routing.
        /// </summary>
        //============================================================
        public static List<PATaskState> RunningStates
        {
            get
            {
                // A new list is built on each call, so callers may change it without affecting
                // later calls.
                return new List<PATaskState>
                {
                    PATaskState.Received,
                    PATaskState.Processing,
                    PATaskState.Processed,
                    PATaskState.Routing
                };
            }
        }

        //============================================================
        /// <summary>
        /// Returns a list of states that are indicative of a task
        /// having been completed including: Success, Failed, Error,
        /// and Cancelled.
        /// </summary>
        //============================================================
        public static List<PATaskState> CompletionStates
        {
            get
            {
                // The delivery outcomes count as completion too, beyond the four states the
                // summary names.
                return new List<PATaskState>
                {
                    PATaskState.Success,
                    PATaskState.Failed,
                    PATaskState.Error,
                    PATaskState.Cancelled,
                    PATaskState.Delivered,
                    PATaskState.DeliveryError
                };
            }
        }

        //============================================================
        /// <summary>
        /// Returns a list of states that are indicative of a task not
        /// having been completed including: New, Queued, Received, Processing,
        /// Processed, and Aborted.
        /// </summary>
        //============================================================
        public static List<PATaskState> IncompleteStates
        {
            get
            {
                // Aborted counts as incomplete here, although no transition leads out of it.
                return new List<PATaskState>
                {
                    PATaskState.New,
                    PATaskState.Queued,
                    PATaskState.Received,
                    PATaskState.Processing,
                    PATaskState.Processed,
                    PATaskState.Aborted
                };
            }
        }

        //============================================================
        // TASK STATE EXTENSION: IsRunningState
        /// <summary>
        /// Determines whether the task state is some sort of indication
        /// that the task is currently running.
        /// </summary>
        //============================================================
        public static bool IsRunningState(this PATaskState state)
        {
            return RunningStates.Contains(state);
        }

        #endregion
    }
}
