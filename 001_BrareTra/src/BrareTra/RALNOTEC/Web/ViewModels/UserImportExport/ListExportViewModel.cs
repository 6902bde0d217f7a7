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
    }
}
