using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using System;
using System.Linq;
using System.Threading;

namespace BrareTra.RALNOTEC.TaskRunner
{
    class CleanupReportBuilds : ICleanupTask
    {
        private IReportService _reportService = null;
        private static ILogger _logger = LogManager.GetCurrentClassLogger();

        public CleanupReportBuilds() { }

        public CleanupReportBuilds(IReportService reportService)
        {
            this._reportService = reportService;
        }

        public void Run(CancellationTokenSource cancelSource, DateTime olderThan)
        {
            // Builds with no end date are deleted along with those older than the cutoff. The list
            // is materialized first so deletion does not run while the source sequence is being
            // enumerated.
            var builds = this._reportService.GetReportBuildsAsync().Result.Where(r => r.EndDate < olderThan || r.EndDate == null).ToList();
            // Each delete call is started but never awaited, so this method can return before any
            // deletion finishes.
            builds.ForEach(a => this._reportService.DeleteReportBuildAsync(a.ReportBuildId));
        }
    }
}
