using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Description of a custom field -- note that these only hold definition, not the actual custom field values
    /// </summary>
    public class CustomField : IModelValidate
    {
        #region P U B L I C

        /// <summary>
        /// Database ID of the custom field
        /// </summary>
        public int FieldId { get; set; }

        /// <summary>
        /// Visible Type
        /// </summary>
        public PACustomFieldType FieldType { get; set; }
        
        /// <summary>
        /// Caption the user sees (forced internally to have a colon on the end from the UI)
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Position in the list when adding a new field
        /// </summary>
        /// <remarks>
        /// When a new custom field is added it has a specific position in the list. This position is read only after the custom field has been created,
        /// subsequent attempts to change it will be ignored.
        /// </remarks>
        public int ListPosition { get; set; }

        /// <summary>
        /// Code used when merging in custom fields
        /// </summary>
        public string MergeCode { get; set; }

        /// <summary>
        /// Parent ID if this field is involved in a cascade/link
        /// </summary>
        /// <remarks>
        /// Only custom fields of type LookupDatabase, LookupLBDrillDown, LookupLBNormal, LookupLBSearch can be cascade/linked
        /// </remarks>
        public int LinkParentId { get; set; }

        /// <summary>
        /// Child ID if this field is involved in a cascade/link
        /// </summary>
        /// <remarks>
        /// Only custom fields of type LookupDatabase, LookupLBDrillDown, LookupLBNormal, LookupLBSearch can be cascade/linked
        /// </remarks>
        public int LinkChildId { get; set; }

        /// <summary>
        /// Date the values in this custom field expire
        /// </summary>
        /// <remarks>
        /// We need to be able to handle the following scenarios:
        /// Start Date: 2016-01-01 01:12:28.003  End Date: 2016-02-04 01:12:28.003  Current AD Report: User pulls an AD report at 2016-01-12 12:12:28.003, Custom Field is created at 2016-01-14 01:12:28.003
        /// Start Date: 2016-01-01 01:12:28.003  End Date: 2016-02-04 01:12:28.003  Current AD Report: User pulls an AD report at 2016-01-29 12:12:28.003, Custom Field is created at 2016-01-28 01:12:28.003
        /// Start Date: 2016-01-01 01:12:28.003  End Date: 2016-02-04 01:12:28.003  Current AD Report: User pulls an AD report at 2016-02-11 12:12:28.003, Custom Field is created at 2016-01-28 01:12:28.003
        /// Start Date: 2016-01-01 01:12:28.003  End Date: 2016-02-04 01:12:28.003  Current AD Report: User pulls an AD report at 2016-02-03 12:12:28.003, Custom Field is created at 2016-02-05 01:12:28.003
        /// </remarks>
        public DateTime? DateValuesUpdated { get; set; }

        /// <summary>
        /// Date the record was modified
        /// </summary>
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Who modified the record
        /// </summary>
        public string UserModified { get; set; }

        #endregion P U B L I C

        #region P U B L I C M E T H O D S


        /// <summary>
        /// Check if a custom field can transition to a different custom field type
        /// </summary>
        /// <param name="destination">custom field type to check the transition on</param>
        /// <returns>T/F</returns>
        public bool CanTransitionTo(PACustomFieldType destination)
        {
            // The same type always counts as a valid transition, so re-saving a field without
            // changing its type never fails; this check must stay ahead of the MergeFieldOnly
            // rule, or a MergeFieldOnly field could not be re-saved.
            if (destination == FieldType) return true;
            // A LookupLBSearch field can never become Default_30DigitNumeric, because it stays
            // linked to a lookup table.
            if (destination == PACustomFieldType.Default_30DigitNumeric && FieldType == PACustomFieldType.LookupLBSearch) return false; //Search on a database table must be linked to a lookup table and no type conversion is possible
            // A LookupLBSearch field cannot become LookupDatabase either; the code treats both as
            // database types, so a new custom field has to be added instead.
            if (destination == PACustomFieldType.LookupDatabase && FieldType == PACustomFieldType.LookupLBSearch) return false; //You cannot convert from a database type to another database type. Add a new custom field instead
            // No other type may move to MergeFieldOnly, since that type is only chosen when the
            // custom field is created.
            if(destination == PACustomFieldType.MergeFieldOnly) return false; //We cannot transition to this type since its fairly abstract -- the user would have specified it when creating the custom field

            // Any pair not listed above is allowed, so a newly added type can be reached from any
            // other type unless a rule is added for it here.
            return true;
        }
        
        /// <summary>
        /// Validate the properties of the object
        /// </summary>
        /// <returns>Validate result containing state and any RuleVialations</returns>
        /// <remarks>
        /// Instead of requiring the client to call Validate, we could wrap this call in the property accessor.
        /// Each time a property is updated, have it call Validate on itself.
        /// </remarks>
        public ValidateResult Validate()
        {
            var result = new ValidateResult();
            // Every rule runs, even after an earlier one fails, so the result lists all violations
            // at once. The caption rules share the "CUTO_CAPTION" code, so one bad caption can
            // report up to three violations.
            var rulesToApply = new List<Func<ValidationRule>>()
            {
                () =>
                    Validators.IsNotNullEmptyOrWhiteSpace(PADisplayName.CustomFieldCaption, "CUTO_CAPTION", Caption),
                 () =>
                    Validators.StringFieldLimit(PADisplayName.CustomFieldCaption, "CUTO_CAPTION", Caption, 128),
                 () =>
                    Validators.DoubleFieldLimit(PADisplayName.CustomFieldCaption, "CUTO_CAPTION", Caption, 254),
                 () =>
                    Validators.IsNotNullOrZero(PADisplayName.CustomFieldCaption, "CUTO_OBJECTTYPE", (int)FieldType),
                 () =>
                    Validators.ForceIsPositiveValue(PADisplayName.CustomFieldListPosition, "CUTO_DISPLAYORDER", ListPosition),
                 () =>
                    Validators.ForceIsPositiveValue(PADisplayName.CustomFieldMergeCodeLinkParentId, "CUTO_LINK_TO_PARENT_ID", LinkParentId),
                 () =>
                    Validators.ForceIsPositiveValue(PADisplayName.CustomFieldMergeCodeLinkChildId, "CUTO_LINK_TO_CHILD_ID", LinkChildId),
                 
            };

            // The rules are evaluated once, in list order, and ToList stores the results; later
            // property changes do not update this result until Validate is called again.
            result.ValidationRules = rulesToApply.Select(r => r()).ToList();
            return result;
        }

        #endregion P U B L I C M E T H O D S
    }
}
