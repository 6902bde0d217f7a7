using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class PA7ValuesFileExporterViewModel : BaseCustomFieldExporterViewModel
    {
        /// <summary>
        /// Fixed, so this view model always selects the RALNOTEC values file exporter.
        /// </summary>
        public override PACustomFieldExporterType ExporterType => PACustomFieldExporterType.ZalnoBexFile;
    }
}
