/*
 * Reads generic CSV custom field files using the PA5 column layout and parsing, reporting the
 * GENERIC_CSV importer type.
 */
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    public class GenericCSVCustomFieldValuesFileImporter : PA5CustomFieldValuesFileImporter
    {
        public override PACustomFieldImporterType ImportType => PACustomFieldImporterType.GENERIC_CSV;
    }
}
