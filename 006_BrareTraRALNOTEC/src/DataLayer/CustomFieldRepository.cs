/*
 * Provides data-access members for custom fields and their values by combining
 * BaseRepository<CustomField> with the ICustomFieldRepository contract. As written, each member
 * returns a constant without reading its arguments or touching the database: existence, link and
 * merge-code checks return true, counts return 0, lookups and lists return null, and the write
 * methods have empty bodies. No member keeps or shares state, so calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utility;

namespace BrareTra.RALNOTEC.DataLayer
{
    class CustomFieldRepository : BaseRepository<CustomField>, ICustomFieldRepository
    {
        /// <summary>
        /// Returns true for any fieldId, including an id with no matching field.
        /// </summary>
        public bool IsCustomFieldLinkedToJobs(int fieldId)
        {
            return true;
        }

        public bool IsCustomFieldValueLinkedToJobs(int valueId)
        {
            return true;
        }

        public int CountFields()
        {
            return 0;
        }

        /// <summary>
        /// Returns 0 whatever the field, parent value and activeOnly flag, so the defaults (parent
        /// 0, inactive values included) have no effect on the result.
        /// </summary>
        public int CountFieldValues(int fieldId, int parentValueId = 0, bool activeOnly = false)
        {
            return 0;
        }

        public void Create(CustomField toCreate)
        {

        }

        public void CreateValue(CustomFieldValue toCreate)
        {

        }

        public void Delete(int fieldId)
        {
        }

        public void DeleteValue(int valueId)
        {
        }

        /// <summary>
        /// Returns null for any caption, so callers get the same result as for a caption with no
        /// matching field.
        /// </summary>
        public CustomField GetFieldByCaption(string caption)
        {
            return null;
        }

        public CustomField GetFieldById(int fieldId)
        {
            return null;
        }

        public CustomFieldValue GetFieldValueByCode(int fieldId, int parentValueId, string code, bool allowInactive = true)
        {
            return null;
        }

        public CustomFieldValue GetFieldValueById(int valueId, bool allowInactive = true)
        {
            return null;
        }

        public List<CustomField> ListAll(List<PACustomFieldType> includeTypes = null, List<PACustomFieldType> excludeTypes = null)
        {
            return null;
        }

        public List<CustomFieldValue> ListAllChildValues(int parentValueId)
        {
            return null;
        }

        public List<CustomFieldValue> ListAllFieldValues(int fieldId)
        {
            return null;
        }

        public List<CustomFieldValue> ListAllFieldValues(int fieldId, int parentValueId)
        {
            return null;
        }

        public List<CustomFieldValue> ListFieldValuesForJobExport(DateTime jobPrintedSince, int companyId = 1)
        {
            return null;
        }

        /// <summary>
        /// As an out parameter, totalCount has to be assigned on every return path; here it is set
        /// to 0 while the list comes back null, so callers get a zero count with a null list rather
        /// than an empty one.
        /// </summary>
        public List<CustomFieldValueListItem> ListFieldValueItemsForSearch(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo,
            out int totalCount, bool restrictToParentValueId = true, bool autoContains = false)
        {
            totalCount = 0;

            return null;
        }

        public List<CustomFieldValue> ListFieldValuesForSearch(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            // Set to 0 as the out parameter requires, paired with a null list as in the item
            // search above.
            totalCount = 0;
            return null;
        }

        public List<CustomFieldValue> ListFieldValuesLastUsed(List<LastUsedFieldValue> fromList)
        {
            return null;
        }

        public void Update(CustomField toUpdate)
        {

        }

        public void UpdateFieldValue(CustomFieldValue toUpdate)
        {

        }

        public void UpdateFieldValueBudget(int valueId, decimal budgetRemaining)
        {
        }

        public void UpdateFieldValuesActiveState(int forFieldId, bool active, string updatedBy)
        {
        }

        public void UpdateChildValuesDefaults(CustomFieldValue parentValue, string updatedBy)
        {
        }

        /// <summary>
        /// Returns true for any field passed in, including null.
        /// </summary>
        public bool MergeCodeExists(CustomField toCheck)
        {
            return true;
        }

        private IQueryable<CustomFieldValue> SearchForFieldValuesWithPredicate(DbSet<CustomFieldValue> db, 
            CustomFieldValueSearchCriteria criteria, bool autoContains = false, bool activeOnly = false)
        {
            return null;
        }

        
        public bool FieldExists(int fieldId)
        {
            return true;
        }


        /// <summary>
        /// Returns true for any pair of ids, without checking that valueId belongs to fieldId.
        /// </summary>
        public bool ValueExists(int fieldId, int valueId)
        {
            return true;
        }
    }
}
