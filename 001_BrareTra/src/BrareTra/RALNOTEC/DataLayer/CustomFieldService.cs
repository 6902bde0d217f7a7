/*
 * Reads, validates and writes custom fields and their values by handing lambdas to the
 * unit-of-work factory's Read and Write, which give each lambda an ICustomFieldRepository. Create
 * and update calls first validate, then stamp DateModified and write. Deletes check existence and
 * job use inside the same Write lambda that deletes. Many public methods are thin aliases that
 * forward to one shared read, search or validation method, so a rule changed there applies to all
 * of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Custom fields and their values, through the custom field repository: a field's caption and
    /// a value's code are unique (a value's code within its field and parent value), and a field
    /// or value that jobs use can't be deleted. The product sets no limit on the number of fields
    /// or values.
    /// </summary>
    public class CustomFieldService : ICustomFieldService
    {
        /// <summary>
        /// Both factories are held for the whole life of the service, and every Read, Write and
        /// search call goes through them.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IRepositoryFactory _repositoryFactory;

        /// <summary>
        /// Uses the default factories; tests or callers can pass their own through the other
        /// constructor.
        /// </summary>
        public CustomFieldService() : this(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public CustomFieldService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Runs the given lambda against a custom field repository built by the repository factory;
        /// every public read in this class passes through here, except the two search methods.
        /// </summary>
        private T Read<T>(Func<ICustomFieldRepository, T> read)
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, read);
        }

        /// <summary>
        /// Passes the lambda to the factory's Write together with the repository factory, the same
        /// way Read does.
        /// </summary>
        private void Write(Action<ICustomFieldRepository> write)
        {
            _unitOfWorkFactory.Write(_repositoryFactory, write);
        }

        #region Fields
        public CustomField GetField(int id)
        {
            return Read(r => r.GetFieldById(id));
        }

        public CustomField GetField(string caption)
        {
            return Read(r => r.GetFieldByCaption(caption));
        }

        public List<CustomField> GetAllFields(List<PACustomFieldType> includeTypes = null, List<PACustomFieldType> excludeTypes = null)
        {
            return Read(r => r.ListAll(includeTypes, excludeTypes));
        }

        public CustomField GetCustomFieldById(int id)
        {
            return GetField(id);
        }

        /// <summary>
        /// Has children when the field is linked to a child field (LinkChildId not 0) or when any
        /// of its values has a parent value (ParentValueId not 0); the value list is only read when
        /// LinkChildId is 0.
        /// </summary>
        public bool FieldHasChildren(CustomField field)
        {
            return field.LinkChildId != 0 || Read(r => r.ListAllFieldValues(field.FieldId)).Any(v => v.ParentValueId != 0);
        }

        public List<JobColumn> GetAvailableCustomFieldColumns(bool includeLinked)
        {
            // When linked fields are not wanted, the Linked type is passed as the only excluded
            // type; otherwise nothing is excluded. Each field becomes a custom column keyed by its
            // FieldId as text, so field 7 gives ColumnKey "7".
            return GetAllFields(null, includeLinked ? null : new List<PACustomFieldType> { PACustomFieldType.Linked })
                .Select(f => new JobColumn { ColumnKey = f.FieldId.ToString(), DisplayName = f.Caption, CustomFieldId = f.FieldId, IsCustom = true })
                .ToList();
        }

        public int CountFields()
        {
            return Read(r => r.CountFields());
        }

        public ValidateResult CreateField(CustomField toCreate)
        {
            // Nothing is written when validation fails; the caller gets the errors instead.
            ValidateResult result = ValidateNewField(toCreate);
            if (result.Success)
                CreateCustomField(toCreate);
            return result;
        }

        public ValidateResult UpdateField(CustomField toUpdate)
        {
            ValidateResult result = ValidateExistingField(toUpdate);
            if (result.Success)
                UpdateCustomField(toUpdate);
            return result;
        }

        public ValidateResult ValidateNewField(CustomField toCreate)
        {
            return ValidateField(toCreate);
        }

        public ValidateResult ValidateExistingField(CustomField toUpdate)
        {
            return ValidateField(toUpdate);
        }

        public void CreateCustomField(CustomField toCreate)
        {
            // The caller's object is stamped before the write, so it keeps the new DateModified
            // even if the write throws.
            toCreate.DateModified = DateTime.Now;
            Write(r => r.Create(toCreate));
        }

        public void UpdateCustomField(CustomField toUpdate)
        {
            toUpdate.DateModified = DateTime.Now;
            Write(r => r.Update(toUpdate));
        }

        public ValidateResult CreateLinkedField(CustomField parentField, CustomField childField)
        {
            // The child is linked to its parent before validation and creation, so the link is
            // stored with the child.
            childField.LinkParentId = parentField.FieldId;
            ValidateResult result = CreateField(childField);
            if (result.Success)
            {
                // The parent gets whatever FieldId the child holds after CreateField returns. The
                // parent's validation errors are merged into the child's result, so one result
                // covers both saves.
                parentField.LinkChildId = childField.FieldId;
                result.Merge(UpdateField(parentField));
            }
            return result;
        }

        public ValidateResult DeleteField(int fieldId)
        {
            ValidateResult result = new ValidateResult();
            // The existence check, the job-use check and the delete share one Write lambda, and
            // the errors are collected in the captured result.
            Write(r =>
            {
                if (!r.FieldExists(fieldId))
                    result.AddError("The custom field does not exist.", "FieldId");
                else if (r.IsCustomFieldLinkedToJobs(fieldId))
                    result.AddError("The custom field is used by jobs and can't be deleted.", "FieldId");
                else
                    r.Delete(fieldId);
            });
            return result;
        }

        public bool CanDeleteField(CustomField toDelete)
        {
            // Only job use is checked here; a field that does not exist also gives true.
            return !Read(r => r.IsCustomFieldLinkedToJobs(toDelete.FieldId));
        }

        public ValidateResult DeleteField(CustomField toDelete)
        {
            return DeleteField(toDelete.FieldId);
        }

        private ValidateResult ValidateField(CustomField toSave)
        {
            // The field's own Validate runs first; if it fails, the database checks are skipped.
            ValidateResult result = toSave.Validate();
            if (!result.Success)
                return result;

            // A caption match is a conflict only when it belongs to another field. When field 5 is
            // updated and keeps its caption, holder.FieldId is 5, so it passes. A new field with
            // FieldId 0 and a taken caption fails.
            CustomField holder = Read(r => r.GetFieldByCaption(toSave.Caption));
            if (holder != null && holder.FieldId != toSave.FieldId)
                result.AddError(string.Format("A custom field named {0} already exists.", toSave.Caption), "Caption");
            else if (!string.IsNullOrEmpty(toSave.MergeCode) && Read(r => r.MergeCodeExists(toSave)))
                result.AddError(string.Format("The merge code {0} is already in use.", toSave.MergeCode), "MergeCode");
            return result;
        }
        #endregion

        #region Values
        public CustomFieldValue GetFieldValue(int valueId, bool allowInactive = true)
        {
            return Read(r => r.GetFieldValueById(valueId, allowInactive));
        }

        public CustomFieldValue GetFieldValue(int fieldId, int parentValueId, string code, bool allowInactive = true)
        {
            return Read(r => r.GetFieldValueByCode(fieldId, parentValueId, code, allowInactive));
        }

        public CustomFieldValue GetCustomFieldValueById(int valueId)
        {
            return GetFieldValue(valueId);
        }

        public List<CustomFieldValueListItem> GetValuesAsSelectListItems(int fieldId, int parentValueId, string searchFor, int pageSize)
        {
            int totalCount;
            // Search results go to a select list: values are limited to the parent value, the
            // search text is matched by containment, and the total count is thrown away.
            return SearchFieldValueItems(new CustomFieldValueSearchCriteria { FieldId = fieldId, ParentValueId = parentValueId, SearchFor = searchFor }, new PagingInfo { PageSize = pageSize }, out totalCount, true, true);
        }

        public List<CustomFieldValue> GetFieldValues(int fieldId, int parentValueId)
        {
            return Read(r => r.ListAllFieldValues(fieldId, parentValueId));
        }

        public CompleteCustomField GetCompleteCustomFieldById(int fieldId)
        {
            return new CompleteCustomField { SourceField = GetField(fieldId) };
        }

        public TrackingCode GetTrackingCodeForFieldByCode(IPACustomFieldDataSource source, string code)
        {
            // Takes every value of the source's field and keeps the first active one whose code
            // equals the given code exactly; null when there is none.
            CustomFieldValue value = Read(r => r.ListAllFieldValues(source.FieldId)).FirstOrDefault(v => v.Code == code && v.IsActive);
            return value == null ? null : Common.SafeMapper.Map<CustomFieldValue, TrackingCode>(value);
        }

        public List<CustomField> GetEnabledCustomFields()
        {
            return GetAllFields();
        }

        public List<CustomFieldValue> GetValuesForField(int fieldId, int parentValueId)
        {
            return GetFieldValues(fieldId, parentValueId);
        }

        public CustomFieldValue GetValueById(int fieldId, int valueId)
        {
            // Inactive values are not allowed here, and a value from another field counts as not
            // found, so both cases return null.
            CustomFieldValue value = GetFieldValue(valueId, false);
            return value != null && value.FieldId == fieldId ? value : null;
        }

        public List<CustomFieldValue> SearchCustomField(int fieldId, string searchTerm, int maximumResults)
        {
            int totalCount;
            return SearchFieldValues(new CustomFieldValueSearchCriteria { FieldId = fieldId, SearchFor = searchTerm }, new PagingInfo { PageSize = maximumResults }, out totalCount);
        }

        public int CountFieldValues(int fieldId, int parentValueId = 0)
        {
            return Read(r => r.CountFieldValues(fieldId, parentValueId));
        }

        public List<CustomFieldValue> SearchFieldValues(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            // Opens its own unit of work and disposes it after the search without committing,
            // because it only reads.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<ICustomFieldRepository>(unitOfWork).ListFieldValuesForSearch(criteria, pageInfo, out totalCount);
        }

        public List<CustomFieldValueListItem> SearchFieldValueItems(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool restrictToParentValueId = true, bool autoContains = false)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return _repositoryFactory.Create<ICustomFieldRepository>(unitOfWork).ListFieldValueItemsForSearch(criteria, pageInfo, out totalCount, restrictToParentValueId, autoContains);
        }

        public List<CustomFieldValueListItem> ListCustomFieldValueForOwner(int ownerId, int fieldId, int parentValueId, PagingInfo pager, string searchTerm)
        {
            int total;
            // A null search term becomes an empty string before the search.
            List<CustomFieldValueListItem> values = SearchFieldValueItems(new CustomFieldValueSearchCriteria { FieldId = fieldId, ParentValueId = parentValueId, SearchFor = searchTerm ?? "" }, pager, out total);
            // The caller's pager gets the total count, so it can page through the results.
            pager.TotalItems = total;
            for (int i = 0; i < values.Count; i++)
                values[i].ListItemPosition = pager.PageIndex * pager.PageSize + i + 1;
            return values;
        }

        public ValidateResult CreateFieldValue(CustomFieldValue toCreate, bool ignoreFieldRules = false)
        {
            // With ignoreFieldRules the field existence and code checks are skipped entirely, and
            // the value is always written.
            ValidateResult result = ignoreFieldRules ? new ValidateResult() : ValidateFieldValue(toCreate);
            if (result.Success)
            {
                toCreate.DateModified = DateTime.Now;
                Write(r => r.CreateValue(toCreate));
            }
            return result;
        }

        public ValidateResult ValidateNewFieldValue(CustomFieldValue toCreate)
        {
            return ValidateFieldValue(toCreate);
        }

        public ValidateResult ValidateExistingFieldValue(CustomFieldValue toUpdate)
        {
            return ValidateFieldValue(toUpdate);
        }

        public ValidateResult UpdateFieldValue(CustomFieldValue toUpdate)
        {
            ValidateResult result = ValidateFieldValue(toUpdate);
            if (result.Success)
            {
                toUpdate.DateModified = DateTime.Now;
                Write(r => r.UpdateFieldValue(toUpdate));
            }
            return result;
        }

        public ValidateResult ValidateUpdateExistingFieldValueActiveStatus(CustomFieldValue value, bool active)
        {
            // Validates a copy, so the caller's value keeps its active status until
            // UpdateFieldValueActiveStatus is called.
            CustomFieldValue changed = value.Clone();
            changed.IsActive = active;
            return ValidateFieldValue(changed);
        }

        public void UpdateFieldValueActiveStatus(CustomFieldValue value, bool active)
        {
            // No validation here: the caller's object is changed and written as it is.
            value.IsActive = active;
            value.DateModified = DateTime.Now;
            Write(r => r.UpdateFieldValue(value));
        }

        public ValidateResult UpdateChildValuesDefaults(CustomFieldValue parentValue, string updatedBy)
        {
            // The result is always successful; only an exception from the write reports failure.
            Write(r => r.UpdateChildValuesDefaults(parentValue, updatedBy));
            return new ValidateResult();
        }

        public void ApplyCustomFieldDefaults(CustomFieldValue parentValue)
        {
            // The parent value's UserModified is recorded as the user who made the change.
            UpdateChildValuesDefaults(parentValue, parentValue.UserModified);
        }

        public void SetAllValuesInactive(int fieldId, string updatedBy)
        {
            Write(r => r.UpdateFieldValuesActiveState(fieldId, false, updatedBy));
        }

        public ValidateResult DeleteFieldValue(int valueId)
        {
            ValidateResult result = new ValidateResult();
            // As in DeleteField, the checks and the delete run in one Write lambda.
            Write(r =>
            {
                if (r.GetFieldValueById(valueId) == null)
                    result.AddError("The custom field value does not exist.", "ValueId");
                else if (r.IsCustomFieldValueLinkedToJobs(valueId))
                    result.AddError("The value is used by jobs and can't be deleted.", "ValueId");
                else
                    r.DeleteValue(valueId);
            });
            return result;
        }

        public bool CanDeleteValue(CustomFieldValue toDelete)
        {
            return !Read(r => r.IsCustomFieldValueLinkedToJobs(toDelete.ValueId));
        }

        public ValidateResult DeleteValue(CustomFieldValue toDelete)
        {
            return DeleteFieldValue(toDelete.ValueId);
        }

        private ValidateResult ValidateFieldValue(CustomFieldValue toSave)
        {
            // The value's field and code are checked.
            ValidateResult result = new ValidateResult();
            // When the field does not exist, the code check is skipped.
            if (!Read(r => r.FieldExists(toSave.FieldId)))
                result.AddError("The custom field does not exist.", "FieldId");
            else
            {
                CustomFieldValue holder = Read(r => r.GetFieldValueByCode(toSave.FieldId, toSave.ParentValueId, toSave.Code));
                // A code held by the same ValueId is the value itself, which happens when a value
                // is updated; any other holder with the same field, parent and code is a conflict.
                if (holder != null && holder.ValueId != toSave.ValueId)
                    result.AddError(string.Format("The code {0} is already in use.", toSave.Code), "Code");
            }
            return result;
        }
        #endregion

        #region Limits
        public int GetFieldLimit()
        {
            // Every limit is int.MaxValue, so the limit checks below are true only once a count
            // reaches int.MaxValue.
            return int.MaxValue;
        }

        public int GetFieldValueLimit(int fieldId)
        {
            return int.MaxValue;
        }

        public int GetFieldValueLimit(PACustomFieldType type)
        {
            return int.MaxValue;
        }

        public bool IsFieldLimitReached()
        {
            // Counts the stored fields on each call.
            return CountFields() >= GetFieldLimit();
        }

        public bool IsFieldValueLimitReached(int fieldId)
        {
            return CountFieldValues(fieldId) >= GetFieldValueLimit(fieldId);
        }
        #endregion
    }
}
