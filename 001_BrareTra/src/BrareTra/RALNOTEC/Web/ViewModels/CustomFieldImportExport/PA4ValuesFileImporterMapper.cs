/*
 * Maps between the BrareTra4File importer view model and PA4CustomFieldValuesFileImporter. Both
 * directions only delegate to BaseCustomFieldImporterMapper, so this type adds nothing beyond the
 * shared importer settings.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    /// <summary>
    /// ImporterFactory.GetMapper returns a new instance of this class for BrareTra4File.
    /// </summary>
    public class PA4ValuesFileImporterMapper : BaseCustomFieldImporterMapper<PA4ValuesFileImporterViewModel, PA4CustomFieldValuesFileImporter>
    {
        public override void MapToDomain(PA4CustomFieldValuesFileImporter existingDomain, PA4ValuesFileImporterViewModel model)
        {
            base.MapToDomain(existingDomain, model);
        }

        public override void MapToModel(PA4ValuesFileImporterViewModel existingModel, PA4CustomFieldValuesFileImporter domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }
    }
}
