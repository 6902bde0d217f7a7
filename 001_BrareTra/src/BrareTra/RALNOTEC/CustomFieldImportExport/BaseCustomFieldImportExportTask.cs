using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Carries the ids shared by custom field import and export tasks.
    /// </summary>
    public abstract class BaseCustomFieldImportExportTask : PATask
    {
        public int Id { get; set; }
        public int FieldId { get; set; }

        /// <summary>
        /// Whether the screens ask before the task runs (the edit forms' switch); stored with it.
        /// </summary>
        public bool ConfirmationRequired { get; set; }

        protected BaseCustomFieldImportExportTask()
        {
        }
    }
}
