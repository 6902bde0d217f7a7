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
            // Builds completed before the cutoff are deleted. The list is materialized first so
            // deletion does not run while the source sequence is being enumerated.
            int count;
            var builds = this._reportService.GetReportBuilds(new PagingInfo(), out count).Where(r => r.CompletionTimeStamp < olderThan).ToList();
            builds.ForEach(a => this._reportService.DeleteReportBuild(a.ReportBuildId));
        }
    }
}
