using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the <see cref="CustomField"/> and <see cref="CustomFieldValue"/> data stores.
	/// </summary>
	public interface ICustomFieldRepository
	{

		//List methods - fields

		/// <summary>
		/// Gets a list of all defined <see cref="CustomField"/> instances from the data store.
		/// </summary>
		/// <remarks>The includeTypes/excludeTypes property is used to bring back only certain types of custom field. If both options are empty, it gets all fields.</remarks>
		List<BrareTra.RALNOTEC.Models.CustomField> ListAll(List<PACustomFieldType> includeTypes = null,
                                                        List<PACustomFieldType> excludeTypes = null);


		//Select methods - fields

		/// <summary>
		/// Gets a single <see cref="CustomField"/> from the data store, using its Id.
		/// </summary>
		BrareTra.RALNOTEC.Models.CustomField GetFieldById(int fieldId);

		/// <summary>
		/// Gets a single <see cref="CustomField"/> from the data store, using its caption.
		/// </summary>
		BrareTra.RALNOTEC.Models.CustomField GetFieldByCaption(string caption);


		//Update methods

		/// <summary>
		/// Updates a single existing <see cref="CustomField"/> in the data store.
		/// </summary>
		void Update(BrareTra.RALNOTEC.Models.CustomField toUpdate);

		/// <summary>
		/// Updates a single existing <see cref="CustomFieldValue"/> in the data store.
		/// </summary>
		void UpdateFieldValue(BrareTra.RALNOTEC.Models.CustomFieldValue toUpdate);

		/// <summary>
		/// Sets the active state of all <see cref="CustomFieldValue">CustomFieldValues</see> for a given <see cref="CustomField"/> in the data store, and adds update stamps.
		/// </summary>
		void UpdateFieldValuesActiveState(int forFieldId, bool active, string updatedBy);

		/// <summary>
		/// Updates the defaults on all dependent <see cref="CustomFieldValue">CustomFieldValues</see> of a given parent value in the data store.
		/// </summary>
		void UpdateChildValuesDefaults(BrareTra.RALNOTEC.Models.CustomFieldValue parentValue, string updatedBy);

		/// <summary>
		/// Updates the remaining budget of a single <see cref="CustomFieldValue"/> in the data store.
		/// </summary>
		void UpdateFieldValueBudget(int valueId, decimal budgetRemaining);


		//Delete methods

		/// <summary>
		/// Deletes an existing <see cref="CustomField"/> from the data store.
		/// </summary>
		void Delete(int fieldId);

		/// <summary>
		/// Deletes an existing <see cref="CustomFieldValue"/> from the data store.
		/// </summary>
		void DeleteValue(int valueId);


		//Create methods

		/// <summary>
		/// Creates a new <see cref="CustomField"/> in the data store.
		/// </summary>
		void Create(BrareTra.RALNOTEC.Models.CustomField toCreate);

		/// <summary>
		/// Creates a new <see cref="CustomFieldValue"/> in the data store.
		/// </summary>
		void CreateValue(BrareTra.RALNOTEC.Models.CustomFieldValue toCreate);


		//Select methods - field values

		/// <summary>
		/// Gets a single <see cref="CustomFieldValue"/> from the data store, using its field, parent value and code.
		/// </summary>
		BrareTra.RALNOTEC.Models.CustomFieldValue GetFieldValueByCode(int fieldId, int parentValueId, string code, bool allowInactive = true);

		/// <summary>
		/// Gets a single <see cref="CustomFieldValue"/> from the data store, using its Id.
		/// </summary>
		BrareTra.RALNOTEC.Models.CustomFieldValue GetFieldValueById(int valueId, bool allowInactive = true);


		//List methods - field values

		/// <summary>
		/// Gets the full list of <see cref="CustomFieldValue">CustomFieldValues</see> for a given <see cref="CustomField"/> from the data store.
		/// </summary>
		List<BrareTra.RALNOTEC.Models.CustomFieldValue> ListAllFieldValues(int fieldId);

		/// <summary>
		/// Gets the full list of <see cref="CustomFieldValue">CustomFieldValues</see> for a given <see cref="CustomField"/>, filtering out the result set by parent value id (for dependent values) from the data store.
		/// </summary>
		List<BrareTra.RALNOTEC.Models.CustomFieldValue> ListAllFieldValues(int fieldId, int parentValueId);

		/// <summary>
		/// Gets a list all <see cref="CustomFieldValue">CustomFieldValues</see> which have a common parent, from the data store.
		/// </summary>
		/// <remarks>Used to retrieve lookup field dependents that should be updates after certain events, like a budget update.</remarks>
		List<BrareTra.RALNOTEC.Models.CustomFieldValue> ListAllChildValues(int parentValueId);

		/// <summary>
		/// Gets a filtered list of <see cref="CustomFieldValue">CustomFieldValue</see> instances matching the search criteria, from the data store.
		/// </summary>
		List<BrareTra.RALNOTEC.Models.CustomFieldValue> ListFieldValuesForSearch(CustomFieldValueSearchCriteria criteria,
                                                                              PagingInfo pageInfo,
                                                                              out int totalCount);

		/// <summary>
		/// Gets a list of existing <see cref="CustomFieldValue">CustomFieldValue</see> instances where the deailts are provided via a list of <see cref="LastUsedFieldValue">LastUsedFieldValues</see> from the data store.
		/// </summary>
		/// <remarks>Used by client for the "recent" lookup field panel, where the client has submitted a list of recently used field/value combos, and needs to know which ones still exist.</remarks>
		List<BrareTra.RALNOTEC.Models.CustomFieldValue> ListFieldValuesLastUsed(List<LastUsedFieldValue> fromList);

		/// <summary>
		/// Gets a list of <see cref="CustomFieldValue">CustomFieldValue</see> instances that are outside the job filters, from the data store.
		/// </summary>
		/// <remarks>This method gets a filtered list of "date-restricted" out of bounds fields; i.e. where the value is relevant to a different target date range to the jobs of interest.</remarks>
		List<BrareTra.RALNOTEC.Models.CustomFieldValue> ListFieldValuesForJobExport(DateTime jobsPrintedSince, int companyId = 1);

        
		/// <summary>
		/// Gets a filtered list of <see cref="CustomFieldValueListItem">CustomFieldListItems</see> matching the search criteria, from the data store.
		/// </summary>
		/// <remarks>If the "restrictToParentValueId" property on the criteria is setsto true, then the query will only get items from the correct "branch" of the value tree.</remarks>
		List<BrareTra.RALNOTEC.Models.CustomFieldValueListItem> ListFieldValueItemsForSearch(
            CustomFieldValueSearchCriteria criteria,
            PagingInfo pageInfo,
            out int totalCount,
            bool restrictToParentValueId = true,
            bool explicitContains = true);

		/// <summary>
		/// Gets a count of <see cref="CustomFieldValue">CustomFieldValues</see> for a given <see cref="CustomField"/>  from the data store.
		/// </summary>
		int CountFieldValues(int fieldId, int parentValueId = 0, bool activeOnly = false);


		//Misc. counts
        
		/// <summary>
		/// Gets a count of existing <see cref="CustomField">CustomFields</see> from the data store.
		/// </summary>
		int CountFields();

		//Dependents

		/// <summary>
		/// Determines if audit records are currently related to a particular <see cref="CustomField"/> in the data store.
		/// </summary>
		bool IsCustomFieldLinkedToJobs(int fieldId);

		/// <summary>
		/// Determines if audit records are currently related to a particular <see cref="CustomFieldValue"/> records in the data store.
		/// </summary>
		bool IsCustomFieldValueLinkedToJobs(int valueId);

		/// <summary>
		/// Determines if the merge code for a given <see cref="CustomField"/> is unique in the data store.
		/// </summary>
		bool MergeCodeExists(CustomField toCheck);

		//Misc checks

		/// <summary>
		/// Determines if a given <see cref="CustomField"/> exists in the data store.
		/// </summary>
		bool FieldExists(int fieldId);

		/// <summary>
		/// Determines if a given <see cref="CustomFieldValue"/> exists in the data store.
		/// </summary>
		bool ValueExists(int fieldId, int valueId);
	}
}
