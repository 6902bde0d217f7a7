using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Model of a custom field value on a user.
    /// </summary>
    public class CustomField 
        : IModelValidate
    {
        #region Private Data Members

        /// <summary>
        /// LinkParentId and LinkChildId use zero to mean no link, so zero cannot double as a real
        /// field id.
        /// </summary>
        private int _CustomField_id;
        private PACustomFieldType _FieldType;
        private string _Caption;
        private int _ListPosition;
        private string _MergeCode;
        private int _LinkParentId;
        private int _LinkChildId;
        /// <summary>
        /// Nullable so that a field whose table values were never updated can be told apart from
        /// one with a date.
        /// </summary>
        private DateTime? _DateValuesUpdated;
        private DateTime _DateModified;
        private string _UserModified;

        #endregion Private Data Members

        #region Constructors

        /// <summary>
        /// Static default custom field shared across instances and reachable from anywhere in the
        /// assembly.
        /// </summary>
        internal static CustomField _DefaultCustomField = null;

        public CustomField()
        {
        }

        /// <summary>
        /// A field as the column service reads it: its id, name and type.
        /// </summary>
        public CustomField(int fieldId, string name, Enums.PAColumnType fieldType)
        {
            _CustomField_id = fieldId;
            _Caption = name;
            _FieldType = (PACustomFieldType)(int)fieldType;
        }

        #endregion Constructors

        #region Public Attributes

        /// <summary>
        /// Stores an assigned value identifying a custom field.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public int FieldId
        {
            get { return this._CustomField_id; }
            set { this._CustomField_id = value; }
        }

        /// <summary>
        /// Stores the type of the current custom field.
        /// </summary>
        public PACustomFieldType FieldType
        {
            get { return this._FieldType; }
            set { this._FieldType = value; }
        }

        /// <summary>
        /// Stores a user defined value identifying a custom field.
        /// </summary>
        public string Caption
        {
            get { return this._Caption; }
            set { this._Caption = value; }
        }

        /// <summary>
        /// Stores the position of the field in the list of custom fields relative to the others on display.
        /// </summary>
        public int ListPosition
        {
            get { return this._ListPosition; }
            set { this._ListPosition = value; }
        }

        /// <summary>
        /// Stores the merge code used to identify this custom field in import-export.
        /// </summary>
        public string MergeCode
        {
            get { return this._MergeCode; }
            set { this._MergeCode = value; }
        }

        /// <summary>
        /// Stores the parent value of this field if this field is the child of another. A value of zero indicates that this field is not a child of another field.
        /// </summary>
        public int LinkParentId
        {
            // Zero means this field has no parent field.
            get { return this._LinkParentId; }
            set { this._LinkParentId = value; }
        }

        /// <summary>
        /// Stores the child value of this field if this field is the parent of another. A value of zero indicates that this field is not a parent of another field.
        /// </summary>
        public int LinkChildId
        {
            // Zero means this field has no child field.
            get { return this._LinkChildId; }
            set { this._LinkChildId = value; }
        }

        /// <summary>
        /// The field's id as the inline editors name it (Field01 for id 1, …).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public CustomFieldIds CustomFieldId
        {
            get { return (CustomFieldIds)this._CustomField_id; }
            set { this._CustomField_id = (int)value; }
        }

        /// <summary>
        /// The field's name as the column service shows it: its caption.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Name => _Caption;

        /// <summary>The field's caption, as the client web API's search names it.</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string FieldName => _Caption;

        /// <summary>The field's id (FieldId), as the custom field screens name it.</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Id => FieldId;

        /// <summary>The field's type as a number (CompleteCustomField.SourceField).</summary>
        public int FieldDataTypeId => (int)FieldType;

        /// <summary>
        /// The field's place among the job's fields (ListPosition) as the job page names it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Position
        {
            get { return this._ListPosition; }
            set { this._ListPosition = value; }
        }

        /// <summary>
        /// The value a job's field is set back to when its values are reverted; none is stored,
        /// so a reverted field holds no value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Field ids by the names the inline editors post; the value is the field's id.
        /// </summary>
        public enum CustomFieldIds
        {
            Field01 = 1, Field02, Field03, Field04, Field05, Field06, Field07, Field08, Field09, Field10
        }

        /// <summary>
        /// Date that the table values for this field were last updated.
        /// </summary>
        public DateTime? DateValuesUpdated
        {
            get { return this._DateValuesUpdated; }
            set { this._DateValuesUpdated = value; }
        }

        /// <summary>
        /// Date when the custom field was last modified.
        /// </summary>
        public DateTime DateModified
        {
            get { return this._DateModified; }
            set { this._DateModified = value; }
        }

        /// <summary>
        /// Identifies the user ID of the last user to modify the custom field.
        /// </summary>
        public string UserModified
        {
            get { return this._UserModified; }
            set { this._UserModified = value; }
        }

        #endregion Public Attributes

        #region Public Methods

        /// <summary>
        /// Indicates whether a field is allowed to transition to a specified field type.
        /// </summary>
        /// <param name="destination">Indicates the field type to check if transition into is allowed.</param>
        /// <returns></returns>
        public bool CanTransitionTo(PACustomFieldType destination)
        {
            // A built-in custom field may transition to a user-defined one
            if (this._FieldType == PACustomFieldType.pa && destination == PACustomFieldType.user)
                return true;

            // When both the current and the destination types are not hidden
            if ((this._FieldType & PACustomFieldType.hidden) == 0 && (destination & PACustomFieldType.hidden) == 0)
                return true;

            // When both the current and the destination types are hidden
            if ((this._FieldType & PACustomFieldType.hidden) != 0 && (destination & PACustomFieldType.hidden) != 0)
                return true;

            // All other transitions are not allowed
            return false;
        }

        /// <summary>
        /// Validates the current custom field.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // Wipe out MergeCode incase it is blank
            if (this._MergeCode != null)
                if (this._MergeCode.Trim().Length == 0)
                    this._MergeCode = null;
            // Runs after whitespace-only merge codes are set to null, so a blank code passes and
            // is stored as null, while a code over 64 characters is rejected.
            if (this.MergeCode != null && this.MergeCode.Length > 64)
                return new ValidateResult(ValidateResultType.badData, "MergeCode");

            // Verify the current field
            if (String.IsNullOrEmpty(this._Caption))
                return new ValidateResult(ValidateResultType.insufficientData, "Caption");
            // Caption is known to be non-empty here, so the length check cannot throw; 50
            // characters is the upper limit.
            if (this._Caption.Length > 50)
                return new ValidateResult(ValidateResultType.badData, "Caption");
            // Only the exact pa or hidden values are refused; a combined value that includes the
            // hidden flag still validates.
            if (this._FieldType == PACustomFieldType.pa || this._FieldType == PACustomFieldType.hidden)
                return new ValidateResult(ValidateResultType.badField);

            // Validate can change the field by clearing a blank merge code, so call it before
            // saving.
            return new ValidateResult(ValidateResultType.valid);
        }

        #endregion Public Methods
    }
}
