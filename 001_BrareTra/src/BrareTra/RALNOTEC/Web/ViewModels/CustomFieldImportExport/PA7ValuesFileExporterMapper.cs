using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    /// <summary>
    /// Maps the RALNOTEC values file exporter settings between view model and domain.
    /// </summary>
    public class PA7ValuesFileExporterMapper : BaseCustomFieldExporterMapper<PA7ValuesFileExporterViewModel, PA7CustomFieldValuesFileExporter>
    {
        public override void MapToDomain(PA7CustomFieldValuesFileExporter existingDomain, PA7ValuesFileExporterViewModel model)
        {
        }

        public override void MapToModel(PA7ValuesFileExporterViewModel existingModel, PA7CustomFieldValuesFileExporter domainModel)
        {
        }
    }
}
