/*
 * Holds one import list row: the task id and name, the source type, a field caption, and the
 * latest run status, which is null when the task has none.
 */
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class ListImportViewModel
    {
        public string FieldCaption { get; set; }

        public PAImportSourceType ImportSourceType { get; set; }

        public TaskStatusViewModel Status { get; set; }

        public int TaskId { get; set; }
        public string TaskName { get; set; }
    }
}
