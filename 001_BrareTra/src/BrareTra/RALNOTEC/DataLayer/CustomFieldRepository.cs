using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Util;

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
            #region Implementation

            var isLinked = DbContext.Database.SqlQuery<int>("SELECT COUNT(*) FROM JobCustomValue WHERE FieldId = @fieldId", new SQLiteParameter("@fieldId", fieldId)).Single() > 0;

            return isLinked;

            #endregion
        }

        /// <summary>
        /// True when a job carries the value (table JobCustomValue).
        /// </summary>
        public bool IsCustomFieldValueLinkedToJobs(int valueId)
        {
            #region Implementation

            var isLinked = DbContext.Database.SqlQuery<int>("SELECT COUNT(*) FROM JobCustomValue WHERE ValueId = @valueId", new SQLiteParameter("@valueId", valueId)).Single() > 0;

            return isLinked;

            #endregion
        }

        public int CountFields()
        {
            #region Implementation

            var count = DbContext.CustomFields.Count();

            return count;

            #endregion
        }

        /// <summary>
        /// parentValueId 0 counts the field's first-level values; parentValueId defaults to 0 when not
        /// given.
        /// </summary>
        public int CountFieldValues(int fieldId, int parentValueId = 0, bool activeOnly = false)
        {
            #region Implementation

            var count = DbContext.CustomFieldValues.Count(v => v.FieldId == fieldId && v.ParentValueId == parentValueId && (!activeOnly || v.IsActive));

            return count;

            #endregion
        }

        public void Create(CustomField toCreate)
        {
            #region Implementation

            DbContext.CustomFields.Add(toCreate);

            #endregion
        }

        public void CreateValue(CustomFieldValue toCreate)
        {
            #region Implementation

            // The cost modifier is stored with the value; a value without one stores none (zero).
            if (toCreate.Modifier == null)
                toCreate.Modifier = new CostModifier();
            DbContext.CustomFieldValues.Add(toCreate);

            #endregion
        }

        public void Delete(int fieldId)
        {
            #region Implementation

            // The field goes with its values.
            DbContext.CustomFieldValues.RemoveRange(DbContext.CustomFieldValues.Where(v => v.FieldId == fieldId));
            CustomField field = DbContext.CustomFields.Find(fieldId);
            if (field != null)
                DbContext.CustomFields.Remove(field);

            #endregion
        }

        public void DeleteValue(int valueId)
        {
            #region Implementation

            // The value goes with its child values.
            DbContext.CustomFieldValues.RemoveRange(DbContext.CustomFieldValues.Where(v => v.ValueId == valueId || v.ParentValueId == valueId));

            #endregion
        }

        public CustomField GetFieldByCaption(string caption)
        {
            #region Implementation

            CustomField tReturn = DbContext.CustomFields.FirstOrDefault(f => f.Caption == caption);

            return tReturn;

            #endregion
        }

        public CustomField GetFieldById(int fieldId)
        {
            #region Implementation

            CustomField tReturn = DbContext.CustomFields.Find(fieldId);

            return tReturn;

            #endregion
        }

        /// <summary>
        /// Null for a code that the field does not hold under the parent value, so callers that treat
        /// null as "code not found" will see it as unused.
        /// </summary>
        public CustomFieldValue GetFieldValueByCode(int fieldId, int parentValueId, string code, bool allowInactive = true)
        {
            #region Implementation

            CustomFieldValue tReturn = DbContext.CustomFieldValues.FirstOrDefault(v => v.FieldId == fieldId && v.ParentValueId == parentValueId && v.Code == code && (allowInactive || v.IsActive));

            return tReturn;

            #endregion
        }

        /// <summary>
        /// Null for an inactive value unless inactive values are allowed.
        /// </summary>
        public CustomFieldValue GetFieldValueById(int valueId, bool allowInactive = true)
        {
            #region Implementation

            CustomFieldValue tReturn = DbContext.CustomFieldValues.FirstOrDefault(v => v.ValueId == valueId && (allowInactive || v.IsActive));

            return tReturn;

            #endregion
        }

        /// <summary>
        /// In list order; includeTypes keeps only those types, excludeTypes drops those.
        /// </summary>
        public List<CustomField> ListAll(List<PACustomFieldType> includeTypes = null, List<PACustomFieldType> excludeTypes = null)
        {
            #region Implementation

            IQueryable<CustomField> fields = DbContext.CustomFields;
            if (includeTypes != null)
                fields = fields.Where(f => includeTypes.Contains(f.FieldType));
            if (excludeTypes != null)
                fields = fields.Where(f => !excludeTypes.Contains(f.FieldType));
            List<CustomField> toReturn = fields.OrderBy(f => f.ListPosition).ThenBy(f => f.Caption).ToList();

            return toReturn;

            #endregion
        }

        public List<CustomFieldValue> ListAllChildValues(int parentValueId)
        {
            #region Implementation

            List<CustomFieldValue> toReturn = DbContext.CustomFieldValues.Where(v => v.ParentValueId == parentValueId).OrderBy(v => v.Code).ToList();

            return toReturn;

            #endregion
        }

        public List<CustomFieldValue> ListAllFieldValues(int fieldId)
        {
            #region Implementation

            List<CustomFieldValue> toReturn = DbContext.CustomFieldValues.Where(v => v.FieldId == fieldId).OrderBy(v => v.Code).ToList();

            return toReturn;

            #endregion
        }

        public List<CustomFieldValue> ListAllFieldValues(int fieldId, int parentValueId)
        {
            #region Implementation

            List<CustomFieldValue> toReturn = DbContext.CustomFieldValues.Where(v => v.FieldId == fieldId && v.ParentValueId == parentValueId).OrderBy(v => v.Code).ToList();

            return toReturn;

            #endregion
        }

        /// <summary>
        /// companyId defaults to 1 when a caller leaves it out; the result is the values that jobs
        /// printed since the date carry (table JobCustomValue).
        /// </summary>
        public List<CustomFieldValue> ListFieldValuesForJobExport(DateTime jobPrintedSince, int companyId = 1)
        {
            #region Implementation

            List<int> valueIds = DbContext.Database.SqlQuery<int>(
                "SELECT DISTINCT v.ValueId FROM JobCustomValue v JOIN Job j ON j.JobId = v.JobId WHERE j.DatePrinted >= @since AND j.CompanyId = @companyId",
                new SQLiteParameter("@since", jobPrintedSince), new SQLiteParameter("@companyId", companyId)).ToList();
            List<CustomFieldValue> toReturn = DbContext.CustomFieldValues.Where(v => valueIds.Contains(v.ValueId)).ToList();

            return toReturn;
            
            #endregion
        }

        /// <summary>
        /// totalCount is the count of all the values found; the list is the page of them, each with its
        /// field, its parent value and whether it has child values.
        /// </summary>
        public List<CustomFieldValueListItem> ListFieldValueItemsForSearch(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool restrictToParentValueId = true, bool autoContains = false)
        {
            #region Implementation

            IQueryable<CustomFieldValue> values = FilterValues(DbContext.CustomFieldValues, criteria, restrictToParentValueId, autoContains);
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
            List<CustomFieldValueListItem> toReturn = Page(items.OrderBy(i => i.Code), pageInfo).ToList();
            totalCount = values.Count();

            return toReturn;

            #endregion
        }

        /// <summary>
        /// Like the item search, this returns the page of the values found with the total count of them,
        /// for the criteria and paging; without a parent value, those of every level.
        /// </summary>
        public List<CustomFieldValue> ListFieldValuesForSearch(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            #region Implementation

            IQueryable<CustomFieldValue> values = FilterValues(DbContext.CustomFieldValues, criteria, criteria.ParentValueId != 0, false);
            List<CustomFieldValue> toReturn = Page(values.OrderBy(v => v.Code), pageInfo).ToList();
            totalCount = values.Count();

            return toReturn;

            #endregion
        }

        /// <summary>
        /// The stored values of the list's value ids.
        /// </summary>
        public List<CustomFieldValue> ListFieldValuesLastUsed(List<LastUsedFieldValue> fromList)
        {
            #region Implementation

            List<int> valueIds = fromList.Select(l => l.ValueId).ToList();
            List<CustomFieldValue> toReturn = DbContext.CustomFieldValues.Where(v => valueIds.Contains(v.ValueId)).ToList();

            return toReturn;

            #endregion
        }

        public void Update(CustomField toUpdate)
        {
            #region Implementation

            CustomField stored = DbContext.CustomFields.Find(toUpdate.FieldId);
            if (stored != null && !ReferenceEquals(stored, toUpdate))
                DbContext.Entry(stored).CurrentValues.SetValues(toUpdate);

            #endregion
        }

        public void UpdateFieldValue(CustomFieldValue toUpdate)
        {
            #region Implementation

            CustomFieldValue stored = DbContext.CustomFieldValues.Find(toUpdate.ValueId);
            if (stored != null && !ReferenceEquals(stored, toUpdate))
            {
                DbContext.Entry(stored).CurrentValues.SetValues(toUpdate);
                stored.Modifier = toUpdate.Modifier ?? new CostModifier();
            }

            #endregion
        }

        /// <summary>
        /// Stores the value's remaining budget.
        /// </summary>
        public void UpdateFieldValueBudget(int valueId, decimal budgetRemaining)
        {
            #region Implementation

            CustomFieldValue stored = DbContext.CustomFieldValues.Find(valueId);
            if (stored != null)
                stored.BudgetRemaining = budgetRemaining;

            #endregion
        }

        /// <summary>
        /// Sets the active state of each of the field's values; updatedBy is recorded with each.
        /// </summary>
        public void UpdateFieldValuesActiveState(int forFieldId, bool active, string updatedBy)
        {
            #region Implementation

            foreach (CustomFieldValue value in DbContext.CustomFieldValues.Where(v => v.FieldId == forFieldId))
            {
                value.IsActive = active;
                value.UserModified = updatedBy;
                value.DateModified = DateTime.Now;
            }

            #endregion
        }

        /// <summary>
        /// The parent's budget setting and cost modifier go to each of its child values.
        /// </summary>
        public void UpdateChildValuesDefaults(CustomFieldValue parentValue, string updatedBy)
        {
            #region Implementation

            foreach (CustomFieldValue child in DbContext.CustomFieldValues.Where(v => v.ParentValueId == parentValue.ValueId))
            {
                child.UseBudget = parentValue.UseBudget;
                child.Modifier = parentValue.Modifier == null ? new CostModifier() : parentValue.Modifier.Clone();
                child.UserModified = updatedBy;
                child.DateModified = DateTime.Now;
            }

            #endregion
        }

        /// <summary>
        /// True when another field holds the field's merge code.
        /// </summary>
        public bool MergeCodeExists(CustomField toCheck)
        {
            #region Implementation

            var exists = DbContext.CustomFields.Any(f => f.MergeCode == toCheck.MergeCode && f.FieldId != toCheck.FieldId);

            return exists;

            #endregion
        }

        #endregion

        #region IEntity Members

        /// <summary>
        /// Values of the criteria's field whose code or description holds the search text, in any
        /// case: from its start, or anywhere with autoContains; restrictToParentValueId keeps the
        /// children of the criteria's parent value only.
        /// </summary>
        private IQueryable<CustomFieldValue> FilterValues(System.Data.Entity.DbSet<CustomFieldValue> values, CustomFieldValueSearchCriteria criteria, bool restrictToParentValueId, bool autoContains)
        {
            #region Implementation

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

            #endregion
        }

        private static IQueryable<T> Page<T>(IQueryable<T> items, PagingInfo pageInfo)
        {
            return pageInfo == null || pageInfo.PageSize <= 0 ? items : items.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize);
        }

        /// <summary>
        /// True when a field has the id.
        /// </summary>
        public bool FieldExists(int fieldId)
        {
            #region Implementation

            return DbContext.CustomFields.Any(f => f.FieldId == fieldId);

            #endregion
        }

        /// <summary>
        /// True when the field holds the value.
        /// </summary>
        public bool ValueExists(int fieldId, int valueId)
        {
            #region Implementation

            bool exists = DbContext.CustomFieldValues.Any(v => v.FieldId == fieldId && v.ValueId == valueId);

            return exists;

            #endregion
        }

        #endregion
    }
}
