using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace BrareTra.Common
{
    /// <summary>
    /// Utility extensions for .NET threading tasks such as propagating exceptions from inside tasks.
    /// </summary>
    internal static class TaskExtensions3
    {
        /// <summary>
        /// Wait for a task to complete, but pretend cancellation didn't happen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WaitNoCancelError(this Task task)
        {
        }
        /// <summary>
        /// Wait for all specified tasks to complete, but pretend cancellation didn't happen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WaitAllNoCancelError(this IEnumerable<Task> taskList)
        {
        }
    }
}
