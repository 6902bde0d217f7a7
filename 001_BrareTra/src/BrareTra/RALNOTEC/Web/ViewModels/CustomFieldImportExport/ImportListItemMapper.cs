/*
 * Builds the list row for a stored custom field importer task from the task and its latest status.
 * The field caption is looked up among all custom fields, which are either passed in or fetched
 * once from the field service when first needed, then reused for every later row that the same
 * instance maps.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System.Collections.Generic;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class ImportListItemMapper : BaseAbstractDomainModelMapper<ImportListItemViewModel, PATaskWithStatus>
    {
        private ICustomFieldService _fieldService;
        /// <summary>
        /// Optional list of all fields; a caller mapping many rows can pass one shared list so the
        /// mapper does not fetch its own.
        /// </summary>
        private List<RALNOTEC.Models.CustomField> _allFields;

        public ImportListItemMapper(ICustomFieldService fieldService, List<RALNOTEC.Models.CustomField> allFields = null)
        {
            _fieldService = fieldService;
            _allFields = allFields;
        }

        public override void MapToDomain(PATaskWithStatus existingDomain, ImportListItemViewModel model)
        {
        }

        /// <summary>
        /// The row of a stored importer: its task id and name, the caption of the field it fills,
        /// where its files come from and its latest run (null when it never ran).
        /// </summary>
        public override void MapToModel(ImportListItemViewModel existingModel, PATaskWithStatus domainModel)
        {
            // The cast throws an InvalidCastException when the task is not a custom field
            // importer.
            var importer = (BaseCustomFieldImporter)domainModel.Task;
            existingModel.TaskId = importer.TaskId;
            existingModel.TaskName = importer.Name;
            existingModel.FieldCaption = GetFieldNames(importer);
            existingModel.ImportSourceType = importer.Source.SourceType;
            // A task with no recorded run keeps a null status rather than an empty view model.
            existingModel.Status = domainModel.Status == null ? null : SafeMapper.Map<PATaskStatus, TaskStatusViewModel>(domainModel.Status);
        }

        private string GetFieldNames(BaseCustomFieldImporter importer)
        {
            if (_allFields == null)
                _allFields = _fieldService.GetAllFields();
            // Find returns the first field with a matching id, or null, in which case the row
            // shows no caption.
            var field = _allFields.Find(f => f.FieldId == importer.FieldId);
            return field == null ? null : field.Caption;
        }
    }
}
