namespace BrareTra.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Static class that extends the Task class with new functionality.
    /// </summary>
    internal static class TaskExtensions2
    {
        /// <summary>
        /// Waits for the completion of the task without surfacing canceled exceptions.
        /// </summary>
        /// <param name="task">The Task instance to extend.</param>
        public static void WaitNoCancelError(this Task task)
        {
            try
            {
                // Wait wraps every failure in an AggregateException.
                task.Wait();
            }
            catch (AggregateException ex)
            {
                // Only cancellations are swallowed. Any other inner exception is rethrown inside a
                // new AggregateException.
                ex.Handle(e => e is TaskCanceledException);
            }
        }

        /// <summary>
        /// Waits for all tasks to complete without surfacing canceled exceptions.
        /// </summary>
        /// <param name="taskList">The enumerable list of tasks.</param>
        public static void WaitAllNoCancelError(this IEnumerable<Task> taskList)
        {
            try
            {
                // Waits for every task even if some are cancelled; throws ArgumentException if the
                // list contains a null.
                Task.WaitAll(taskList.ToArray());
            }
            catch (AggregateException ex)
            {
                // Returns quietly only if all inner exceptions are cancellations; a mix still
                // throws the remaining ones.
                ex.Handle(e => e is TaskCanceledException);
            }
        }
    }
}
