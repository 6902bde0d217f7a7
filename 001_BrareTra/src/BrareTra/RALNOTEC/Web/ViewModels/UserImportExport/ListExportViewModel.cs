using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    /// <summary>
    /// One row in the export task list: the task, where it exports to, and its status.
    /// </summary>
    public class ListExportViewModel
    {
        public PAExportDestinationType ExportDestinationType { get; set; }
        public TaskStatusViewModel Status { get; set; }
        public int TaskId { get; set; }
        public string TaskName { get; set; }

        // The row as the export list (ASP UserImportExport/ExportList) reads it.
        public int ID { get { return TaskId; } }
        public string Name { get { return TaskName; } }
        public PAExportDestinationType Destination { get { return ExportDestinationType; } }

        /// <summary>
        /// The state of the latest run; a task never run waits to run.
        /// </summary>
        public BrareTra.RALNOTEC.Models.PATaskState TaskState { get { return Status == null ? BrareTra.RALNOTEC.Models.PATaskState.WaitingToRun : Status.State; } }
        public string StatusString { get { return Status == null ? "Not run yet" : Status.State.ToString(); } }
        public string LastRunResult { get { return Status == null ? null : Status.Message; } }
        public System.DateTime? DateLastRunUtc { get { return Status == null ? (System.DateTime?)null : Status.StartTimeStamp.ToUniversalTime(); } }

        /// <summary>
        /// How long ago the latest run started (whole minutes).
        /// </summary>
        public System.TimeSpan? TaskAge { get { return DateLastRunUtc == null ? (System.TimeSpan?)null : System.TimeSpan.FromMinutes(System.Math.Floor((System.DateTime.UtcNow - DateLastRunUtc.Value).TotalMinutes)); } }

        /// <summary>
        /// When the export runs next by its schedule, if known.
        /// </summary>
        public System.DateTime? ScheduledTimeUtc { get; set; }
    }
}
