using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface to all business logic relating to <see cref="CustomField"/> and <see cref="CustomFieldValue"/> entities in the system.
    /// </summary>
    public interface ICustomFieldService
    {
        /// <summary>
        /// Updates a <see cref="CustomField"/> in the data store, ensuring business rules are respected.
        /// </summary>
        ValidateResult UpdateField(CustomField toUpdate);

        /// <summary>
        /// Updates a <see cref="CustomFieldValue"/> in the data store, ensuring business rules are respected.
        /// </summary>
        ValidateResult UpdateFieldValue(CustomFieldValue toUpdate);

        /// <summary>
        /// Updates the lookup value/field defaults on all dependent <see cref="CustomFieldValue">CustomFieldValues</see> in the data store, ensuring business rules are respected.
        /// </summary>
        ValidateResult UpdateChildValuesDefaults(CustomFieldValue parentValue, string updatedBy);

        /// <summary>
        /// Gets a count of existing <see cref="CustomFieldValue">CustomFieldValue</see> records from the data store, dependent on the field type and parent values.
        /// </summary>
        int CountFieldValues(int fieldId, int parentValueId = 0);

        /// <summary>
        /// Gets a count of existing <see cref="CustomField">CustomFields</see> from the data store.
        /// </summary>
        int CountFields();

        /// <summary>
        /// Gets a value indicating if the maximum number of <see cref="CustomField">CustomFields</see> have been assigned.
        /// </summary>
        bool IsFieldLimitReached();

        /// <summary>
        /// Determines if the maximum allowable <see cref="CustomFieldValue">CustomFieldValues</see>, for a given <see cref="CustomField"/> has been met.
        /// </summary>
        /// <remarks>Currently, this limitation is only valid for lookup fields</remarks>
        bool IsFieldValueLimitReached(int fieldId);

        /// <summary>
        /// Gets the maximum number of <see cref="CustomField">CustomFields</see> that are allowed to be created, according to the application license
        /// </summary>
        int GetFieldLimit();

        /// <summary>
        /// Gets the maximum number of <see cref="CustomFieldValue">CustomFieldValues</see>, for a given <see cref="CustomField"/> according to the application license
        /// </summary>
        int GetFieldValueLimit(int fieldId);

        /// <summary>
        /// Gets the maximum number of <see cref="CustomFieldValue">CustomFieldValues</see>, for a given <see cref="CustomField"/> according to the application license
        /// </summary>
		int GetFieldValueLimit(PACustomFieldType type);

        /// <summary>
        /// Gets a <see cref="CustomField"/> by id from the data store.
        /// </summary>
        /// <remarks>This method throws an exception if the requested field can not be found</remarks>
        CustomField GetField(int id);

        /// <summary>
        /// The custom fields as job columns (keyed by field id), the linked ones only when asked.
        /// </summary>
        List<JobColumn> GetAvailableCustomFieldColumns(bool includeLinked);

        /// <summary>
        /// Gets a <see cref="CustomField"/> by caption from the data store.
        /// </summary>
        /// <remarks>This method throws an exception if the requested field can not be found</remarks>
        CustomField GetField(string caption);

		/// <summary>
		/// Returns a list of all defined <see cref="CustomField">CustomFields</see> from the data store.
		/// </summary>
		/// <remarks>The includeTypes/excludeTypes property is used to bring back only certain types of custom field. If both options are empty, it gets all fields.</remarks>
		List<CustomField> GetAllFields(List<PACustomFieldType> includeTypes = null,
                                       List<PACustomFieldType> excludeTypes = null);



        /// <summary>
        /// Deletes a <see cref="CustomField"/> in the data store, ensuring business rules are respected.
        /// </summary>
        ValidateResult DeleteField(int fieldId);

        /// <summary>
        /// Deletes a <see cref="CustomFieldValue"/> in the data store, ensuring business rules are respected.
        /// </summary>
        ValidateResult DeleteFieldValue(int valueId);

        /// <summary>
        /// Gets the <see cref="CustomFieldValue"/> from the data store.
        /// </summary>
        /// <remarks>This method throws an exception if the requested custom field value can not be found</remarks>
        CustomFieldValue GetFieldValue(int valueId, bool allowInactive = true);

        /// <summary>
        /// Gets the <see cref="CustomFieldValue"/> from the data store.
        /// </summary>
        /// <remarks>This method throws an exception if the requested custom field value can not be found</remarks>
        CustomFieldValue GetFieldValue(int fieldId, int parentValueId, string code, bool allowInactive = true);

        /// <summary>
        /// Gets a filtered list of <see cref="CustomFieldValue">CustomFieldValue</see> instances matching the search criteria, from the data store.
        /// </summary>
        List<CustomFieldValue> SearchFieldValues(CustomFieldValueSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Gets a filtered list of <see cref="CustomFieldValueListItem">CustomFieldListItems</see> matching the search criteria, from the data store.
        /// </summary>
        /// <remarks>If the "restrictToParentValueId" property on the criteria is setsto true, then the query will only get items from the correct "branch" of the value tree.</remarks>
        List<CustomFieldValueListItem> SearchFieldValueItems(
                CustomFieldValueSearchCriteria criteria,
                PagingInfo pageInfo,
                out int totalCount,
                bool restrictToParentValueId = true,
                bool autoContains = false);

        /// <summary>
        /// The field's values (under the parent value of a linked field) whose code or description hold
        /// the term, the pager's page of them, each with its place in the list; the pager's TotalItems set.
        /// </summary>
        List<CustomFieldValueListItem> ListCustomFieldValueForOwner(int ownerId, int fieldId, int parentValueId, PagingInfo pager, string searchTerm);

        /// <summary>
        /// Marks all <see cref="CustomFieldValue">CustomFieldValues</see> in the data store as being inactive for a given <see cref="CustomField"/> and adds update stamps.
        /// </summary>
        void SetAllValuesInactive(int fieldId, string updatedBy);


        /// <summary>
        /// Gets a list of the <see cref="CustomFieldValue">CustomFieldValues</see> for a given <see cref="CustomField"/> and parent value from the data store.
        /// </summary>
        List<CustomFieldValue> GetFieldValues(int fieldId, int parentValueId);

        /// <summary>
        /// The field with the source of its values (its SourceField null for an unknown field), and the
        /// active value of a source with the code, under any parent value (null when none has it).
        /// </summary>
        CompleteCustomField GetCompleteCustomFieldById(int fieldId);
        TrackingCode GetTrackingCodeForFieldByCode(IPACustomFieldDataSource source, string code);

        /// <summary>
        /// The client web API's lookups: the fields (each field defined is enabled), a field's values
        /// under a parent value, its active value by id (null when the value is another field's), and
        /// its values that match the term, at most the number given.
        /// </summary>
        List<CustomField> GetEnabledCustomFields();
        List<CustomFieldValue> GetValuesForField(int fieldId, int parentValueId);
        CustomFieldValue GetValueById(int fieldId, int valueId);
        List<CustomFieldValue> SearchCustomField(int fieldId, string searchTerm, int maximumResults);




        /// <summary>
        /// The field or value of the id, as GetField and GetFieldValue (null when none has it).
        /// </summary>
        CustomField GetCustomFieldById(int id);
        CustomFieldValue GetCustomFieldValueById(int valueId);

        /// <summary>
        /// A page (pageSize) of the field's values under the parent value whose code or description holds
        /// searchFor (all of them when it is null), for a select list.
        /// </summary>
        List<CustomFieldValueListItem> GetValuesAsSelectListItems(int fieldId, int parentValueId, string searchFor, int pageSize);

        /// <summary>
        /// True when the field's values lead to others: second-level values, or a linked field's.
        /// </summary>
        bool FieldHasChildren(CustomField field);

        /// <summary>
        /// Checks the value with the active state given; the update sets the state and stores the value.
        /// </summary>
        ValidateResult ValidateUpdateExistingFieldValueActiveStatus(CustomFieldValue value, bool active);
        void UpdateFieldValueActiveStatus(CustomFieldValue value, bool active);

        /// <summary>
        /// The rules of a new or changed field or value (a unique caption and merge code, a value's unique
        /// code in its field); the create and update of a field store it without checking.
        /// </summary>
        ValidateResult ValidateNewField(CustomField toCreate);
        ValidateResult ValidateExistingField(CustomField toUpdate);
        ValidateResult ValidateNewFieldValue(CustomFieldValue toCreate);
        ValidateResult ValidateExistingFieldValue(CustomFieldValue toUpdate);
        void CreateCustomField(CustomField toCreate);
        void UpdateCustomField(CustomField toUpdate);

        /// <summary>
        /// False for a field or value that jobs use; the deletes are DeleteField and DeleteFieldValue's.
        /// </summary>
        bool CanDeleteField(CustomField toDelete);
        bool CanDeleteValue(CustomFieldValue toDelete);
        ValidateResult DeleteField(CustomField toDelete);
        ValidateResult DeleteValue(CustomFieldValue toDelete);

        /// <summary>
        /// The value's defaults go to its child values, stamped by the value's UserModified.
        /// </summary>
        void ApplyCustomFieldDefaults(CustomFieldValue parentValue);

        /// <summary>
        /// Creates a new <see cref="CustomField"/> in the data store, ensuring business rules are respected.
        /// </summary>
        ValidateResult CreateField(CustomField toCreate);

        /// <summary>
        /// Creates a new <see cref="CustomFieldValue"/> in the data store, ensuring business rules are respected.
        /// </summary>
        ValidateResult CreateFieldValue(CustomFieldValue toCreate, bool ignoreFieldRules = false);
        
        /// <summary>
        /// Creates the linked field when a new lookup field is added, in the data store, ensuring business rules are respected.
        /// </summary>
        ValidateResult CreateLinkedField(CustomField parentField, CustomField childField);
    }
}
