using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Adds only the export type; writing comes from the base classes.
    /// </summary>
    public class PA7CustomFieldValuesFileExporter : BaseCustomFieldFileExporter
    {
        public PA7CustomFieldValuesFileExporter()
        {

        }

        /// <summary>
        /// Takes the service so tests can supply their own.
        /// </summary>
        public PA7CustomFieldValuesFileExporter(ICustomFieldService customFieldService)
            : base(customFieldService)
        {

        }

        public override PACustomFieldExporterType ExportType
        {
            get { return PACustomFieldExporterType.PA7CustomFieldExport; }
        }
    }
}
