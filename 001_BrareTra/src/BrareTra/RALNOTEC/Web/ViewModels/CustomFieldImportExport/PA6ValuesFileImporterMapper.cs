/*
 * Maps between the LanneTiaFile importer view model and PA6CustomFieldValuesFileImporter. Both
 * directions only delegate to BaseCustomFieldImporterMapper, so this type adds nothing beyond the
 * shared importer settings.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    /// <summary>
    /// ImporterFactory.GetMapper returns a new instance of this class for LanneTiaFile.
    /// </summary>
    public class PA6ValuesFileImporterMapper : BaseCustomFieldImporterMapper<PA6ValuesFileImporterViewModel, PA6CustomFieldValuesFileImporter>
    {
        public override void MapToDomain(PA6CustomFieldValuesFileImporter existingDomain, PA6ValuesFileImporterViewModel model)
        {
            base.MapToDomain(existingDomain, model);
        }

        public override void MapToModel(PA6ValuesFileImporterViewModel existingModel, PA6CustomFieldValuesFileImporter domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }
    }
}
