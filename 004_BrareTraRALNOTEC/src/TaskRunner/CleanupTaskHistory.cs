/*
 * Removes task status history older than the cutoff in two steps through the task service: it
 * first marks the old statuses, then deletes the marked ones.
 */
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Linq;
using System.Threading;

namespace BrareTra.RALNOTEC.TaskRunner
{
    class CleanupTaskHistory : ICleanupTask
    {
        private IPATaskService _taskService = null;
        private static ILogger _logger = LogManager.GetCurrentClassLogger();

        public CleanupTaskHistory() { }

        public CleanupTaskHistory(IPATaskService taskService)
        {
            this._taskService = taskService;
        }

        public void Run(CancellationTokenSource cancelSource, DateTime olderThan)
        {
            // remove task history
            this._taskService.MarkStatusForDelete(olderThan);
            // Deletion acts on the marks set by the call just above, so the two calls must stay in
            // this order.
            this._taskService.DeleteMarkedStatuses();
        }
    }
}
