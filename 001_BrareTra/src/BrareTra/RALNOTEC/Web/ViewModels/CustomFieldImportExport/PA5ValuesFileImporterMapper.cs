/*
 * Maps between the BrareTra5File importer view model and PA5CustomFieldValuesFileImporter. Both
 * directions only delegate to BaseCustomFieldImporterMapper, so this type adds nothing beyond the
 * shared importer settings.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    /// <summary>
    /// ImporterFactory.GetMapper returns a new instance of this class for BrareTra5File.
    /// </summary>
    public class PA5ValuesFileImporterMapper : BaseCustomFieldImporterMapper<PA5ValuesFileImporterViewModel, PA5CustomFieldValuesFileImporter>
    {
        public override void MapToDomain(PA5CustomFieldValuesFileImporter existingDomain, PA5ValuesFileImporterViewModel model)
        {
            base.MapToDomain(existingDomain, model);
        }

        public override void MapToModel(PA5ValuesFileImporterViewModel existingModel, PA5CustomFieldValuesFileImporter domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }
    }
}
