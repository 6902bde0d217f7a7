#region

using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NLog;

#endregion

namespace BrareTra.Common
{
    /// <summary>
    ///     Class for doing some common tasks relating to Task objects.
    /// </summary>
    internal static class TaskExtensions4
    {
        #region Public Methods and Operators

        /// <summary>
        ///     Wait until the given tasks complete and will hide OperationCanceled exceptions.
        /// </summary>
        /// <param name="taskList">The tasks to wait on.</param>
        public static void WaitAllNoCancelError(this IEnumerable<Task> taskList)
        {
        }

        /// <summary>
        ///     Wait until the given task completes and will hide OperationCanceled exceptions.
        /// </summary>
        /// <param name="task">The task to wait on.</param>
        public static void WaitNoCancelError(this Task task)
        {
        }

        #endregion
    }
}
