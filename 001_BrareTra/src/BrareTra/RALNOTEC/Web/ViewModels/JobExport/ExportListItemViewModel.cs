/*
 * Holds the values the export list shows for each export (its name, id, destination type and
 * status) and the page model that carries those rows.
 */
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    /// <summary>
    /// One row of the export list, filled by ExportListItemMapper; Status stays null when the task
    /// has no recorded status.
    /// </summary>
    public class ExportListItemViewModel
    {
        private string taskName;
        private int taskId;
        private PAExportDestinationType exportDestinationType;
        private TaskStatusViewModel status;

        public string TaskName
        {
            get { return taskName; }
            set { taskName = value; }
        }

        public int TaskId
        {
            get { return taskId; }
            set { taskId = value; }
        }

        public PAExportDestinationType ExportDestinationType
        {
            get { return exportDestinationType; }
            set { exportDestinationType = value; }
        }

        public TaskStatusViewModel Status
        {
            get { return status; }
            set { status = value; }
        }
    }

    /// <summary>
    /// Exports is null until it is assigned, so the list must be set before anything enumerates it.
    /// </summary>
    public class IndexViewModel
    {
        private System.Collections.Generic.List<ExportListItemViewModel> exports;

        public System.Collections.Generic.List<ExportListItemViewModel> Exports
        {
            get { return exports; }
            set { exports = value; }
        }
    }
}
