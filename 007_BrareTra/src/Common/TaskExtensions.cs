/*
 * Extension methods that block on one task or a set of tasks, swallow failures that come only from
 * cancellation, and rethrow anything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.Common
{
    internal static class TaskExtensions
    {
        public static void WaitNoCancelError(this Task task)
        {
            try
            {
                task.Wait();
            }
            catch (Exception ex)
            {
                // Rethrows unless the task ended canceled or the exception is an
                // OperationCanceledException; a bare throw keeps the original stack.
                if (!(task.IsCanceled || ex is OperationCanceledException) && !task.IsCanceled)
                {
                    throw;
                }
            }
        }
        public static void WaitAllNoCancelError(this IEnumerable<Task> taskList)
        {
            AggregateException ex;
            try
            {
                Task.WaitAll(taskList.ToArray());
                return;
            }
            catch (Exception caught)
            {
                ex = (caught as AggregateException);
                // Swallows only an AggregateException whose inner exceptions are all
                // OperationCanceledException, including TaskCanceledException. One other fault
                // rethrows the whole aggregate.
                if (ex == null || ex.InnerExceptions.Any(e => !(e is OperationCanceledException)))
                {
                    throw;
                }
            }
        }
    }
}
