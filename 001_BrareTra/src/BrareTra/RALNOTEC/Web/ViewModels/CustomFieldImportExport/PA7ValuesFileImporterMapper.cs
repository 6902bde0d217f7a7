using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    /// <summary>
    /// Maps the RALNOTEC values file importer settings between view model and domain.
    /// </summary>
    public class PA7ValuesFileImporterMapper : BaseCustomFieldImporterMapper<PA7ValuesFileImporterViewModel, PACustomFieldValuesFileImporter>
    {
        public override void MapToDomain(PACustomFieldValuesFileImporter existingDomain, PA7ValuesFileImporterViewModel model)
        {
        }

        public override void MapToModel(PA7ValuesFileImporterViewModel existingModel, PACustomFieldValuesFileImporter domainModel)
        {
        }
    }
}
