using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.Common
{
    internal static class TaskExtensions
    {
        /// <summary>
        /// Waits for the task then handles the AggregateException containing TaskCanceledException (which task.Wait() causes) in any useful method.
        /// </summary>
        /// <param name="task"></param>
        /// <exception cref="TaskCanceledException" />
        public static void WaitNoCancelError(this Task task)
        {
            try
            {
                // Wait wraps every failure in an AggregateException.
                task.Wait();
            }
            catch (AggregateException ex)
            {
                // Only the first TaskCanceledException is rethrown, and any other inner exceptions
                // are dropped. Rethrowing it this way resets its stack trace.
                Exception canceled = ex.InnerExceptions.FirstOrDefault(e => e is TaskCanceledException);
                if (canceled != null)
                    throw canceled;
                // When nothing was cancelled, the original AggregateException is rethrown
                // unchanged.
                throw;
            }
        }

        /// <summary>
        /// Waits for a list of tasks then handles the AggregateException containing TaskCanceledException (which Task.WaitAll causes) in any useful method.
        /// </summary>
        /// <param name="taskList"></param>
        /// <exception cref="TaskCanceledException" />
        public static void WaitAllNoCancelError(this IEnumerable<Task> taskList)
        {
            try
            {
                // ToArray enumerates the sequence once. WaitAll waits for every task, even after
                // one has failed or been cancelled.
                Task.WaitAll(taskList.ToArray());
            }
            catch (AggregateException ex)
            {
                // If several tasks were cancelled, only the first one found is reported.
                Exception canceled = ex.InnerExceptions.FirstOrDefault(e => e is TaskCanceledException);
                if (canceled != null)
                    throw canceled;
                throw;
            }
        }
    }
}
