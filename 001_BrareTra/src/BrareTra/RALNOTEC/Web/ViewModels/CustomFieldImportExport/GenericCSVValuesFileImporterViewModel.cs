/*
 * Fixes the importer type to the generic CSV file kind, so this view model always selects that
 * importer.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class GenericCSVValuesFileImporterViewModel : BaseCustomFieldImporterViewModel
    {
        public override PACustomFieldImporterType ImporterType => PACustomFieldImporterType.GenericCSVFile;
    }
}
