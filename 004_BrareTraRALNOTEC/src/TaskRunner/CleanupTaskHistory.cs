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
            var statuses = this._taskService.GetPATaskStatusesAsync(0, 1000, null, null, null, null, null, null).Result.Where(s => s.StartTime < olderThan);
            // Deletes are started without awaiting, and the Where filter is evaluated lazily while
            // this loop runs.
            foreach (var status in statuses) this._taskService.DeletePATaskStatusAsync(status.PATaskStatusId);
        }
    }
}
