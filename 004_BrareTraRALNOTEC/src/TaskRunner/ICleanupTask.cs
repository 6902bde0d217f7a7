using System;
using System.Threading;

namespace BrareTra.RALNOTEC.TaskRunner
{
    /// <summary>
    /// A clean-up the task runner's archivers run: removes what is older than the cut-off.
    /// </summary>
    interface ICleanupTask
    {
        void Run(CancellationTokenSource cancelSource, DateTime olderThan);
    }
}
