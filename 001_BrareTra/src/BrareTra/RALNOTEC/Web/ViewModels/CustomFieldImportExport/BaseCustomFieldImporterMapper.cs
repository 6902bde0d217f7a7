/*
 * Maps between a custom field importer view model and its domain importer for any pair of derived
 * types; the new() constraints let both sides be created without arguments.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class BaseCustomFieldImporterMapper<TModel, TDomain> : BaseModelMapper<TModel, TDomain>
        where TModel : BaseCustomFieldImporterViewModel, new()
        where TDomain : BaseCustomFieldImporter, new()
    {
        public override void MapToDomain(TDomain existingDomain, TModel model)
        {
        }

        public override void MapToModel(TModel existingModel, TDomain domainModel)
        {
        }
    }
}
