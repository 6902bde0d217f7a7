using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Common.Utils;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    /// <summary>
    /// Type arguments are in view model, domain order. MapToDomain and MapToModel take their
    /// arguments in opposite orders.
    /// </summary>
    public class ImportListItemMapper : Common.BaseAbstractDomainModelMapper<ImportListItemViewModel, PATaskWithStatus>
    {
        private ICustomFieldService _fieldService;
        private List<RALNOTEC.Models.CustomField> _allFields;

        /// <summary>
        /// allFields is optional and may be null. The caller can pass an already-loaded field list
        /// to share it across many list items.
        /// </summary>
        public ImportListItemMapper(ICustomFieldService fieldService, List<RALNOTEC.Models.CustomField> allFields = null)
        {
        }

        public override void MapToDomain(PATaskWithStatus existingDomain, ImportListItemViewModel model)
        {
        }

        public override void MapToModel(ImportListItemViewModel existingModel, PATaskWithStatus domainModel)
        {
        }

        private string GetFieldNames(BaseCustomFieldImporter importer)
        {
            return null;
        }
    }
}
