using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Util;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Every member here is a placeholder: checks return true, counts return zero, lookups and
    /// lists return null, and writes change nothing, so callers see no stored data.
    /// </summary>
    class CustomFieldRepository : BaseRepository<CustomField>, ICustomFieldRepository
    {
        #region ICustomFieldRepository Members

        /// <summary>
        /// Always true, so any caller that blocks deleting a field while jobs use it will always
        /// block.
        /// </summary>
        public bool IsCustomFieldLinkedToJobs(int fieldId)
        {
            #region Implementation

            var isLinked = true;

            return isLinked;

            #endregion
        }

        /// <summary>
        /// Always true, so a guard on deleting a value linked to jobs will always refuse.
        /// </summary>
        public bool IsCustomFieldValueLinkedToJobs(int valueId)
        {
            #region Implementation

            var isLinked = true;

            return isLinked;

            #endregion
        }

        public int CountFields()
        {
            #region Implementation

            var count = 0;

            return count;

            #endregion
        }

        /// <summary>
        /// Zero for any field, parent value or active filter; parentValueId defaults to 0 when not
        /// given.
        /// </summary>
        public int CountFieldValues(int fieldId, int parentValueId = 0, bool activeOnly = false)
        {
            #region Implementation

            var count = 0;

            return count;

            #endregion
        }

        public void Create(CustomField toCreate)
        {
            #region Implementation

            #endregion
        }

        public void CreateValue(CustomFieldValue toCreate)
        {
            #region Implementation

            #endregion
        }

        public void Delete(int fieldId)
        {
            #region Implementation

            #endregion
        }

        public void DeleteValue(int valueId)
        {
            #region Implementation

            #endregion
        }

        public CustomField GetFieldByCaption(string caption)
        {
            #region Implementation

            CustomField tReturn = null;

            return tReturn;

            #endregion
        }

        public CustomField GetFieldById(int fieldId)
        {
            #region Implementation

            CustomField tReturn = null;

            return tReturn;

            #endregion
        }

        /// <summary>
        /// Null for any code, so callers that treat null as "code not found" will see every code as
        /// unused.
        /// </summary>
        public CustomFieldValue GetFieldValueByCode(int fieldId, int parentValueId, string code, bool allowInactive = true)
        {
            #region Implementation

            CustomFieldValue tReturn = null;

            return tReturn;

            #endregion
        }

        /// <summary>
        /// Null whether or not inactive values are allowed.
        /// </summary>
        public CustomFieldValue GetFieldValueById(int valueId, bool allowInactive = true)
        {
            #region Implementation

            CustomFieldValue tReturn = null;

            return tReturn;

            #endregion
        }

        /// <summary>
        /// Returns null, not an empty list, whatever include or exclude types are passed.
        /// </summary>
        public List<CustomField> ListAll(List<PACustomFieldType> includeTypes = null, List<PACustomFieldType> excludeTypes = null)
        {
            #region Implementation

            List<CustomField> toReturn = null;

            return toReturn;

            #endregion
        }

        public List<CustomFieldValue> ListAllChildValues(int parentValueId)
        {
            #region Implementation

            List<CustomFieldValue> toReturn = null;

            return toReturn;

            #endregion
        }

        public List<CustomFieldValue> ListAllFieldValues(int fieldId)
        {
            #region Implementation

            List<CustomFieldValue> toReturn = null;

            return toReturn;

            #endregion
        }

        public List<CustomFieldValue> ListAllFieldValues(int fieldId, int parentValueId)
        {
            #region Implementation

            List<CustomFieldValue> toReturn = null;

            return toReturn;

            #endregion
        }

        /// <summary>
        /// companyId defaults to 1 when a caller leaves it out; the result is null for every date
        /// and company.
        /// </summary>
        public List<CustomFieldValue> ListFieldValuesForJobExport(DateTime jobPrintedSince, int companyId = 1)
        {
            #region Implementation

            List<CustomFieldValue> toReturn = null;

            return toReturn;
            
            #endregion
        }

        /// <summary>
        /// totalCount is always zero and the list is null, not empty; a caller that loops over the
        /// result without a null check will throw.
        /// </summary>
        public List<CustomFieldValueListItem> ListFieldValueItemsForSearch(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount, bool restrictToParentValueId = true, bool autoContains = false)
        {
            #region Implementation

            List<CustomFieldValueListItem> toReturn = null;
            totalCount = 0;

            return toReturn;

            #endregion
        }

        /// <summary>
        /// Like the item search, this returns null with a total of zero, whatever the criteria and
        /// paging.
        /// </summary>
        public List<CustomFieldValue> ListFieldValuesForSearch(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            #region Implementation

            List<CustomFieldValue> toReturn = null;
            totalCount = 0;

            return toReturn;

            #endregion
        }

        /// <summary>
        /// Null for any input, including an empty or null list.
        /// </summary>
        public List<CustomFieldValue> ListFieldValuesLastUsed(List<LastUsedFieldValue> fromList)
        {
            #region Implementation

            List<CustomFieldValue> toReturn = null;

            return toReturn;

            #endregion
        }

        public void Update(CustomField toUpdate)
        {
            #region Implementation

            #endregion
        }

        public void UpdateFieldValue(CustomFieldValue toUpdate)
        {
            #region Implementation

            #endregion
        }

        /// <summary>
        /// Does nothing, so a value's remaining budget is never stored.
        /// </summary>
        public void UpdateFieldValueBudget(int valueId, decimal budgetRemaining)
        {
            #region Implementation

            #endregion
        }

        /// <summary>
        /// Does nothing; updatedBy is never recorded.
        /// </summary>
        public void UpdateFieldValuesActiveState(int forFieldId, bool active, string updatedBy)
        {
            #region Implementation

            #endregion
        }

        /// <summary>
        /// Does nothing, so child values never take on the parent value's defaults.
        /// </summary>
        public void UpdateChildValuesDefaults(CustomFieldValue parentValue, string updatedBy)
        {
            #region Implementation

            #endregion
        }

        /// <summary>
        /// Always true, so a uniqueness check on merge codes reports every code as taken.
        /// </summary>
        public bool MergeCodeExists(CustomField toCheck)
        {
            #region Implementation

            var exists = true;

            return exists;

            #endregion
        }

        #endregion

        #region IEntity Members

        /// <summary>
        /// Returns null, not a query; any caller that chains LINQ operators onto the result will
        /// throw.
        /// </summary>
        private IQueryable<CustomFieldValue> FilterValues(System.Data.Entity.DbSet<CustomFieldValue> values, CustomFieldValueSearchCriteria criteria, bool restrictToParentValueId, bool autoContains)
        {
            #region Implementation

            return null;

            #endregion
        }

        /// <summary>
        /// Always true, for any id including zero or negative.
        /// </summary>
        public bool FieldExists(int fieldId)
        {
            #region Implementation

            return true;

            #endregion
        }

        /// <summary>
        /// Always true, for any pair of field and value ids.
        /// </summary>
        public bool ValueExists(int fieldId, int valueId)
        {
            #region Implementation

            const bool exists = true;

            return exists;

            #endregion
        }

        #endregion
    }
}
