using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Services.Reporting
{
    /// <summary>
    /// The report a schedule or a build is of: a canned report container or a custom job report.
    /// </summary>
    public class ReportSource
    {
        public int ReportId { get; set; }
        public ReportType ReportType { get; set; }
        public int LibraryId { get; set; }
        /// <summary>
        /// The controller of the report's screen.
        /// </summary>
        public string ControllerName { get; set; }
        public string ReportAccessKey { get; set; }
    }

    /// <summary>
    /// A request to build a report: NextAction "runSchedule" runs it now (IReportService.UpsertReport);
    /// Id is then the build task's id and StatusId a ReportStatus.
    /// </summary>
    public class ReportRequest
    {
        public int Id { get; set; }
        public ReportSource Source { get; set; }
        public string NextAction { get; set; }
        public int StatusId { get; set; }
        public string StatusMessage { get; set; }
    }

    public enum ReportStatus
    {
        New = 0,
        Ready = 1
    }

    public enum PAWorkerReportStatus
    {
        Error = -1
    }

    /// <summary>
    /// Where a scheduled report's build is delivered; Id is the scheduled report's (its build task's) id.
    /// </summary>
    public class ReportExportOptions
    {
        public int Id { get; set; }
        public IExportDestination Destination { get; set; }
    }

    /// <summary>
    /// The report a task builds.
    /// </summary>
    public class ReportParameterSet
    {
        public ReportSource ReportSource { get; set; }
    }
}
