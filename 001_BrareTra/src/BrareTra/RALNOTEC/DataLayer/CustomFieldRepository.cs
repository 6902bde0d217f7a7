using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Custom fields (table CustomField) and their values (table CustomFieldValue); a value
    /// belongs to a field and, for the second level of a two-level field, to a parent value.
    /// Writes are saved with the unit of work.
    /// </summary>
    class CustomFieldRepository : BaseRepository<CustomField>, ICustomFieldRepository
    {
        public CustomFieldRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #region ICustomFieldRepository Members

        /// <summary>
        /// True when a job carries a value of the field (table JobCustomValue).
        /// </summary>
        public bool IsCustomFieldLinkedToJobs(int fieldId)
        {
            return DbContext.Database.SqlQuery<int>("SELECT COUNT(*) FROM JobCustomValue WHERE FieldId = @fieldId", new SQLiteParameter("@fieldId", fieldId)).Single() > 0;
        }

        public bool IsCustomFieldValueLinkedToJobs(int valueId)
        {
            return DbContext.Database.SqlQuery<int>("SELECT COUNT(*) FROM JobCustomValue WHERE ValueId = @valueId", new SQLiteParameter("@valueId", valueId)).Single() > 0;
        }

        public int CountFields()
        {
            return DbContext.CustomFields.Count();
        }

        /// <summary>
        /// parentValueId 0 counts the field's first-level values.
        /// </summary>
        public int CountFieldValues(int fieldId, int parentValueId = 0, bool activeOnly = false)
        {
            return DbContext.CustomFieldValues.Count(v => v.FieldId == fieldId && v.ParentValueId == parentValueId && (!activeOnly || v.IsActive));
        }

        public void Create(CustomField toCreate)
        {
            DbContext.CustomFields.Add(toCreate);
        }

        public void CreateValue(CustomFieldValue toCreate)
        {
            // The cost modifier is stored with the value; a value without one stores none (zero).
            if (toCreate.Modifier == null)
                toCreate.Modifier = new CostModifier();
            DbContext.CustomFieldValues.Add(toCreate);
        }

        /// <summary>
        /// The field goes with its values.
        /// </summary>
        public void Delete(int fieldId)
        {
            DbContext.CustomFieldValues.RemoveRange(DbContext.CustomFieldValues.Where(v => v.FieldId == fieldId));
            CustomField field = DbContext.CustomFields.Find(fieldId);
            if (field != null)
                DbContext.CustomFields.Remove(field);
        }

        /// <summary>
        /// The value goes with its child values.
        /// </summary>
        public void DeleteValue(int valueId)
        {
            DbContext.CustomFieldValues.RemoveRange(DbContext.CustomFieldValues.Where(v => v.ValueId == valueId || v.ParentValueId == valueId));
        }

        public CustomField GetFieldByCaption(string caption)
        {
            return DbContext.CustomFields.FirstOrDefault(f => f.Caption == caption);
        }

        public CustomField GetFieldById(int fieldId)
        {
            return DbContext.CustomFields.Find(fieldId);
        }

        public CustomFieldValue GetFieldValueByCode(int fieldId, int parentValueId, string code, bool allowInactive = true)
        {
            return DbContext.CustomFieldValues.FirstOrDefault(v => v.FieldId == fieldId && v.ParentValueId == parentValueId && v.Code == code && (allowInactive || v.IsActive));
        }

        public CustomFieldValue GetFieldValueById(int valueId, bool allowInactive = true)
        {
            return DbContext.CustomFieldValues.FirstOrDefault(v => v.ValueId == valueId && (allowInactive || v.IsActive));
        }

        /// <summary>
        /// In list order; includeTypes keeps only those types, excludeTypes drops those.
        /// </summary>
        public List<CustomField> ListAll(List<PACustomFieldType> includeTypes = null, List<PACustomFieldType> excludeTypes = null)
        {
            IQueryable<CustomField> fields = DbContext.CustomFields;
            if (includeTypes != null)
                fields = fields.Where(f => includeTypes.Contains(f.FieldType));
            if (excludeTypes != null)
                fields = fields.Where(f => !excludeTypes.Contains(f.FieldType));
            return fields.OrderBy(f => f.ListPosition).ThenBy(f => f.Caption).ToList();
        }

        public List<CustomFieldValue> ListAllChildValues(int parentValueId)
        {
            return DbContext.CustomFieldValues.Where(v => v.ParentValueId == parentValueId).OrderBy(v => v.Code).ToList();
        }

        public List<CustomFieldValue> ListAllFieldValues(int fieldId)
        {
            return DbContext.CustomFieldValues.Where(v => v.FieldId == fieldId).OrderBy(v => v.Code).ToList();
        }

        public List<CustomFieldValue> ListAllFieldValues(int fieldId, int parentValueId)
        {
            return DbContext.CustomFieldValues.Where(v => v.FieldId == fieldId && v.ParentValueId == parentValueId).OrderBy(v => v.Code).ToList();
        }

        /// <summary>
        /// The values that jobs printed since the date carry (table JobCustomValue).
        /// </summary>
        public List<CustomFieldValue> ListFieldValuesForJobExport(DateTime jobPrintedSince, int companyId = 1)
        {
            List<int> valueIds = DbContext.Database.SqlQuery<int>(
                "SELECT DISTINCT v.ValueId FROM JobCustomValue v JOIN Job j ON j.JobId = v.JobId WHERE j.DatePrinted >= @since AND j.CompanyId = @companyId",
                new SQLiteParameter("@since", jobPrintedSince), new SQLiteParameter("@companyId", companyId)).ToList();
            return DbContext.CustomFieldValues.Where(v => valueIds.Contains(v.ValueId)).ToList();
        }

        public List<CustomFieldValueListItem> ListFieldValueItemsForSearch(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool restrictToParentValueId = true, bool autoContains = false)
        {
            IQueryable<CustomFieldValue> values = FilterValues(DbContext.CustomFieldValues, criteria, restrictToParentValueId, autoContains);
            totalCount = values.Count();

            var items = from v in values
                        join f in DbContext.CustomFields on v.FieldId equals f.FieldId
                        join p in DbContext.CustomFieldValues on v.ParentValueId equals p.ValueId into parents
                        from p in parents.DefaultIfEmpty()
                        select new CustomFieldValueListItem
                        {
                            FieldId = f.FieldId,
                            FieldType = f.FieldType,
                            FieldName = f.Caption,
                            ValueId = v.ValueId,
                            Code = v.Code,
                            Description = v.Description,
                            IsActive = v.IsActive,
                            ParentValueId = v.ParentValueId,
                            ParentCode = p.Code,
                            ParentDescription = p.Description,
                            IsParent = DbContext.CustomFieldValues.Any(c => c.ParentValueId == v.ValueId),
                            LinkFieldId = f.LinkChildId
                        };
            return Page(items.OrderBy(i => i.Code), pageInfo).ToList();
        }

        public List<CustomFieldValue> ListFieldValuesForSearch(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            IQueryable<CustomFieldValue> values = FilterValues(DbContext.CustomFieldValues, criteria, true, false);
            totalCount = values.Count();
            return Page(values.OrderBy(v => v.Code), pageInfo).ToList();
        }

        public List<CustomFieldValue> ListFieldValuesLastUsed(List<LastUsedFieldValue> fromList)
        {
            List<int> valueIds = fromList.Select(l => l.ValueId).ToList();
            return DbContext.CustomFieldValues.Where(v => valueIds.Contains(v.ValueId)).ToList();
        }

        public void Update(CustomField toUpdate)
        {
            CustomField stored = DbContext.CustomFields.Find(toUpdate.FieldId);
            if (stored != null && !ReferenceEquals(stored, toUpdate))
                DbContext.Entry(stored).CurrentValues.SetValues(toUpdate);
        }

        public void UpdateFieldValue(CustomFieldValue toUpdate)
        {
            CustomFieldValue stored = DbContext.CustomFieldValues.Find(toUpdate.ValueId);
            if (stored != null && !ReferenceEquals(stored, toUpdate))
            {
                DbContext.Entry(stored).CurrentValues.SetValues(toUpdate);
                stored.Modifier = toUpdate.Modifier ?? new CostModifier();
            }
        }

        public void UpdateFieldValueBudget(int valueId, decimal budgetRemaining)
        {
            CustomFieldValue stored = DbContext.CustomFieldValues.Find(valueId);
            if (stored != null)
                stored.BudgetRemaining = budgetRemaining;
        }

        public void UpdateFieldValuesActiveState(int forFieldId, bool active, string updatedBy)
        {
            foreach (CustomFieldValue value in DbContext.CustomFieldValues.Where(v => v.FieldId == forFieldId))
            {
                value.IsActive = active;
                value.UserModified = updatedBy;
                value.DateModified = DateTime.Now;
            }
        }

        /// <summary>
        /// The parent's budget setting and cost modifier go to each of its child values.
        /// </summary>
        public void UpdateChildValuesDefaults(CustomFieldValue parentValue, string updatedBy)
        {
            foreach (CustomFieldValue child in DbContext.CustomFieldValues.Where(v => v.ParentValueId == parentValue.ValueId))
            {
                child.UseBudget = parentValue.UseBudget;
                child.Modifier = parentValue.Modifier == null ? new CostModifier() : parentValue.Modifier.Clone();
                child.UserModified = updatedBy;
                child.DateModified = DateTime.Now;
            }
        }

        /// <summary>
        /// True when another field holds the field's merge code.
        /// </summary>
        public bool MergeCodeExists(CustomField toCheck)
        {
            return DbContext.CustomFields.Any(f => f.MergeCode == toCheck.MergeCode && f.FieldId != toCheck.FieldId);
        }

        /// <summary>
        /// Values of the criteria's field whose code or description holds the search text, in any
        /// case: from its start, or anywhere with autoContains; restrictToParentValueId keeps the
        /// children of the criteria's parent value only.
        /// </summary>
        private IQueryable<CustomFieldValue> FilterValues(System.Data.Entity.DbSet<CustomFieldValue> values, CustomFieldValueSearchCriteria criteria, bool restrictToParentValueId, bool autoContains)
        {
            IQueryable<CustomFieldValue> filtered = values.Where(v => v.FieldId == criteria.FieldId);
            if (restrictToParentValueId)
                filtered = filtered.Where(v => v.ParentValueId == criteria.ParentValueId);
            if (!string.IsNullOrEmpty(criteria.SearchFor))
            {
                string searchFor = criteria.SearchFor.ToLower();
                filtered = autoContains
                    ? filtered.Where(v => v.Code.ToLower().Contains(searchFor) || v.Description.ToLower().Contains(searchFor))
                    : filtered.Where(v => v.Code.ToLower().StartsWith(searchFor) || v.Description.ToLower().StartsWith(searchFor));
            }
            return filtered;
        }

        private static IQueryable<T> Page<T>(IQueryable<T> items, PagingInfo pageInfo)
        {
            return pageInfo == null || pageInfo.PageSize <= 0 ? items : items.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize);
        }

        public bool FieldExists(int fieldId)
        {
            return DbContext.CustomFields.Any(f => f.FieldId == fieldId);
        }

        public bool ValueExists(int fieldId, int valueId)
        {
            return DbContext.CustomFieldValues.Any(v => v.FieldId == fieldId && v.ValueId == valueId);
        }

        #endregion
    }
}
