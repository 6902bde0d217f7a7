/*
 * Ties the generic CSV importer view model to its domain importer through the base importer
 * mapper; both mapping directions have empty bodies, so mapping leaves each object as it was.
 */
using PACustomFieldValuesFileImporter = BrareTra.RALNOTEC.CustomFieldImportExport.GenericCSVCustomFieldValuesFileImporter;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class GenericCSVValuesFileImporterMapper : BaseCustomFieldImporterMapper<GenericCSVValuesFileImporterViewModel, PACustomFieldValuesFileImporter>
    {
        public override void MapToDomain(PACustomFieldValuesFileImporter existingDomain, GenericCSVValuesFileImporterViewModel model)
        {
        }

        public override void MapToModel(GenericCSVValuesFileImporterViewModel existingModel, PACustomFieldValuesFileImporter domainModel)
        {
        }
    }
}
