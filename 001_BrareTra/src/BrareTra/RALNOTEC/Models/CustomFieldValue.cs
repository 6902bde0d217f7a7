/*
 * Holds one value of a custom field: ids that tie it to its field and to a parent value, code and
 * description text, budget settings and a cost modifier. XML serialization writes the ids, text,
 * budget and modifier, while the active flag, import flag and modified stamps carry XmlIgnore and
 * are left out. The ToString overloads build display text as the code only, the description only,
 * or both combined through a resource format string. GetTruncatedCodeDescription fits code and
 * description into length limits, and Validate checks only that a code is present.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    [Serializable()]
    public class CustomFieldValue : IModelValidate
    {
        private int _valueId;
        private int _fieldId;
        private int _parentValueId;
        private string _code;
        private string _description;
        private bool _useBudget;
        private decimal? _budgetRemaining;
        private CostModifier _modifier;
        private bool _active;
        private bool _importPending;
        private DateTime _dateModified;
        private string _userModified;

        public CustomFieldValue()
        {
        }

        /// <summary>
        /// MemberwiseClone copies fields one by one, so the clone refers to the same CostModifier
        /// object as the original, and changing the modifier through either one changes it for
        /// both.
        /// </summary>
        public CustomFieldValue Clone()
        {
            return (CustomFieldValue)(this.MemberwiseClone());
        }

        public int ValueId
        {
            get { return _valueId; }
            set { _valueId = value; }
        }
        public int FieldId
        {
            get { return _fieldId; }
            set { _fieldId = value; }
        }
        public int ParentValueId
        {
            get { return _parentValueId; }
            set { _parentValueId = value; }
        }
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public bool UseBudget
        {
            get { return _useBudget; }
            set { _useBudget = value; }
        }
        public decimal? BudgetRemaining
        {
            get { return _budgetRemaining; }
            set { _budgetRemaining = value; }
        }
        public CostModifier Modifier
        {
            get { return _modifier; }
            set { _modifier = value; }
        }
        [XmlIgnore]
        public bool IsActive
        {
            get { return _active; }
            set { _active = value; }
        }
        [XmlIgnore]
        public bool ImportPending
        {
            get { return _importPending; }
            set { _importPending = value; }
        }
        [XmlIgnore]
        public DateTime DateModified
        {
            get { return _dateModified; }
            set { _dateModified = value; }
        }
        [XmlIgnore]
        public string UserModified
        {
            get { return _userModified; }
            set { _userModified = value; }
        }

        /// <summary>
        /// Built from the current Code and Description on every read and not serialized.
        /// </summary>
        [XmlIgnore]
        public string FormattedCodeDescription
        {
            get
            {
                return ToString();
            }
        }

        [XmlIgnore]
        public string FormattedDescription
        {
            get
            {
                return ToString(PACustomFieldType.Description);
            }
        }

        /// <summary>
        /// Works without an instance: Code and Description pick a single part, and any other field
        /// type falls through to the same resource-formatted code and description pair as the
        /// parameterless ToString.
        /// </summary>
        public static string ToString(PACustomFieldType fieldType, string code, string description)
        {
            var retVal = string.Empty;

            switch (fieldType)
            {
                case PACustomFieldType.Code:
                    retVal = code;
                    break;
                case PACustomFieldType.Description:
                    retVal = description;
                    break;
                default:
                    retVal = string.Format(ResourceHelper.GetResourceStringValue("ValueCodeDescriptionToString"), code, description);
                    break;
            }

            return retVal;
        }

        public override string ToString()
        {
            // The "ValueCodeDescriptionToString" resource gives the layout, with {0} for the code
            // and {1} for the description.
            return string.Format(ResourceHelper.GetResourceStringValue("ValueCodeDescriptionToString"), Code, Description);
        }

        public string ToString(PACustomFieldType fieldType)
        {
            var retVal = string.Empty;

            switch (fieldType)
            {
                case PACustomFieldType.Code:
                    retVal = Code;
                    break;
                case PACustomFieldType.Description:
                    retVal = Description;
                    break;
                default:
                    retVal = ToString();
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// The code is cut to maxCodeLength first, and the description gets whatever room is left
        /// in maxCodeDescriptionLength after the code and the separator. With the default " - "
        /// separator, a five-character code and a total limit of 20, the description is cut to 20 -
        /// 8 = 12.
        /// </summary>
        public string GetTruncatedCodeDescription(int maxCodeLength, int maxCodeDescriptionLength)
        {
            var retVal = string.Empty;

            var code = Code.TruncateString(maxCodeLength);
            // With a null or empty description, the result is the truncated code alone, with no
            // separator.
            if (!string.IsNullOrEmpty(Description))
            {
                var separator = ResourceHelper.GetResourceStringValue("CustomFieldValueSeparator", " - ");
                var lengthToMinus = code.Length + separator.Length;
                // If the code and separator already use up the total limit, the length passed here
                // is zero or negative.
                var desc = Description.TruncateString(maxCodeDescriptionLength - lengthToMinus);
                retVal = string.Format("{0}{1}{2}", code, separator, desc);
            }
            else
            {
                retVal = code;
            }
                    

            return retVal;
        }

        /// <summary>
        /// Validates the CustomFieldValue
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            var retVal = new ValidateResult();

            // Code is the only member checked. A null or empty code sets Invalid and a message
            // made of the "Code" resource text followed by the required-field suffix.
            if (string.IsNullOrEmpty(Code))
            {
                retVal.Success = ValidateStatus.Invalid;
                retVal.ResultMessage = ResourceHelper.GetResourceStringValue("Code") + ResourceHelper.GetResourceStringValue("AppendValidationRequired");
            }

            return retVal;
        }
    }
}
