using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Extensions for the PATaskState enum for enforcing business logic regarding jog states
    /// </summary>
    public static class PATaskStateExtensions
    {
        /// <summary>
        /// Returns true if a job may transition from one state to another, false otherwords
        /// </summary>
        /// <param name="fromState"></param>
        /// <param name="toState"></param>
        /// <returns></returns>
        public static bool CanTransitionTo(this PATaskState fromState, PATaskState toState)
        {
            // Scheduled may move only to Running or Cancelled, and Running only to Cancelled,
            // Failed or Completed. The three completion states are final.
            switch (fromState)
            {
                case PATaskState.Scheduled:
                    if (toState == PATaskState.Running || toState == PATaskState.Cancelled)
                        return true;
                    else
                        return false;
                case PATaskState.Running:
                    if (toState == PATaskState.Cancelled || toState == PATaskState.Failed || toState == PATaskState.Completed)
                        return true;
                    else
                        return false;
                // Completed, Cancelled, Failed and any unlisted state allow no move at all, and
                // neither does a move from a state to itself.
                default:
                    return false;
            }

        }

        /// <summary>
        /// Returns whether or not a given state is considered a completion state 
        /// </summary>
        public static bool IsCompletionState(this PATaskState state)
        {
            // This list must stay in step with CompletionStates; an unlisted state counts as not
            // complete.
            switch (state)
            {
                case PATaskState.Cancelled:
                case PATaskState.Completed:
                case PATaskState.Failed:
                    return true;
                case PATaskState.Scheduled:
                case PATaskState.Running:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns whether or not the state is considered a transitional 'running' state
        /// </summary>
        public static bool IsRunningState(this PATaskState state)
        {
            // Scheduled counts as running here, so this is really the set of incomplete states and
            // matches IncompleteStates.
            switch (state)
            {
                case PATaskState.Running:
                case PATaskState.Scheduled:
                    return true;
                case PATaskState.Cancelled:
                case PATaskState.Completed:
                case PATaskState.Failed:
                default:
                    return false;
            }
        }

        /// <summary>
        /// A list of all possible states which are considered runnings states
        /// </summary>
        public static List<PATaskState> RunningStates
        {
            get
            {
                // A new list is built on every read, so callers may change it without affecting
                // others.
                return new List<PATaskState>() { PATaskState.Running, PATaskState.Scheduled };
                    
            }
        }
        

        /// <summary>
        /// A list of all possible states which are considered completion states
        /// </summary>
        public static List<PATaskState> CompletionStates
        {
            get
            {
                // This must match the cases in IsCompletionState.
                return new List<PATaskState>() { PATaskState.Cancelled, PATaskState.Completed, PATaskState.Failed };
                    
            }
        }

        /// <summary>
        /// A list of all possible states which are considered incomplete states
        /// </summary>
        public static List<PATaskState> IncompleteStates
        {
            get
            {
                // This holds the same members as RunningStates; both must change together when
                // states are added.
                return new List<PATaskState>() { PATaskState.Running, PATaskState.Scheduled };
                
            }
        }
    }
}
