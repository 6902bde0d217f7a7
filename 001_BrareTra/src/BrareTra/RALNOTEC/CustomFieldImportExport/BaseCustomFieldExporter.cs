/*
 * Base for custom-field export tasks. Each one can be scheduled and reports the custom-field
 * export task class, while subclasses name their exporter type.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.ImportExport;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    public abstract class BaseCustomFieldExporter : BaseCustomFieldImportExportTask
    {
        public abstract PACustomFieldExporterType ExportType { get; }

        /// <summary>
        /// Set by the caller. File exporters cast it to a file destination and get null if it is
        /// some other kind.
        /// </summary>
        public IExportDestination Destination { get; set; }

        public override bool IsSchedulable
        {
            get { return true; }
        }

        public override PATaskClass TaskClass
        {
            get
            {
                return PATaskClass.CustomFieldExport;
            }
        }

        protected BaseCustomFieldExporter()
        {
        }
    }
}
