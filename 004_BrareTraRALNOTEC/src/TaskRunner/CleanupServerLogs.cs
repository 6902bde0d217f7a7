/*
 * Deletes every file directly inside the web log directory whose creation time is before the
 * cutoff.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace BrareTra.RALNOTEC.TaskRunner
{
    class CleanupServerLogs : ICleanupTask
    {
        public void Run(CancellationTokenSource cancelSource, DateTime olderThan)
        {
            var path = AppHelpers.GetLogPath("", AppHelpers.WebLogDirectory);
            var info = new DirectoryInfo(path);
            // The array takes a fixed snapshot of the matching files before any deletion starts,
            // and the ordering makes the loop delete the oldest files first.
            var files = info.GetFiles().OrderBy(p => p.CreationTime).Where(n => n.CreationTime < olderThan).ToArray();
            foreach (var file in files) file.Delete();
        }
    }
}
