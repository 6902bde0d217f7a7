using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class PA7ValuesFileImporterViewModel : BaseCustomFieldImporterViewModel
    {
        /// <summary>
        /// Fixed, so this view model always selects the RALNOTEC values file importer.
        /// </summary>
        public override PACustomFieldImporterType ImporterType => PACustomFieldImporterType.ZalnoBexFile;
    }
}
