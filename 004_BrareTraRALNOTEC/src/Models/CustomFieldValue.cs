using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
	[Serializable]
	public class CustomFieldValue : IModelValidate
	{
		public CustomFieldValue()
		{
		}

		/// <summary>
		/// A job's value of a field as an editor posts it: its code (nothing chosen from the
		/// field's lookup values, so no value id).
		/// </summary>
		public CustomFieldValue(CustomField.CustomFieldIds fieldId, string value)
		{
			FieldId = (int)fieldId;
			Code = value;
			Description = value;
		}

		[System.ComponentModel.DataAnnotations.Key]
		public int ValueId
		{
			get;
			set;
		}

		/// <summary>ValueId as the job screen names it (JobController).</summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped, Newtonsoft.Json.JsonIgnore, XmlIgnore]
		public int ValueID { get => ValueId; set => ValueId = value; }

		public int FieldId
		{
			get;
			set;
		}

		public int ParentValueId
		{
			get;
			set;
		}

		public string Code
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}

		public bool UseBudget
		{
			get;
			set;
		}

		public decimal? BudgetRemaining
		{
			get;
			set;
		}

		public CostModifier Modifier
		{
			get;
			set;
		}

		/// <summary>
		/// The field of the value and the value's name as a job's edit posts them (not stored: the
		/// value is read again by its id).
		/// </summary>
		[XmlIgnore, System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public CustomField CustomField { get; set; }
		[XmlIgnore, System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public string Name { get; set; }

		[XmlIgnore]
		public bool IsActive
		{
			get;
			set;
		}

		[XmlIgnore]
		public bool ImportPending
		{
			get;
			set;
		}

		[XmlIgnore]
		public DateTime DateModified
		{
			get;
			set;
		}

		[XmlIgnore]
		public string UserModified
		{
			get;
			set;
		}

		[XmlIgnore]
		public string FormattedCodeDescription
		{
			get
			{
				// The Code and Description joined as GetTruncatedCodeDescription joins them, in
				// full; without a Description the simple list's format gives the Code alone.
				return string.IsNullOrEmpty(this.Description) ? CustomFieldValue.ToString(PACustomFieldType.SimpleDropdown, this.Code, this.Description) : this.GetTruncatedCodeDescription(int.MaxValue, int.MaxValue);
			}
		}

		[XmlIgnore]
		public string FormattedDescription
		{
			get
			{
				return CustomFieldValue.ToString(PACustomFieldType.Dropdown, "", this.Description);
			}
		}

		public CustomFieldValue Clone()
		{
			CustomFieldValue customFieldValue = (CustomFieldValue)base.MemberwiseClone();
			// Modifier is copied as well so the clone does not share mutable cost rules with the
			// original.
			customFieldValue.Modifier = ((this.Modifier != null) ? this.Modifier.Clone() : null);
			return customFieldValue;
		}

		public static string ToString(PACustomFieldType fieldType, string code, string description)
		{
			return new CustomFieldValue
			{
				Code = code,
				Description = description
			}.ToString(fieldType);
		}

		public override string ToString()
		{
			return this.ToString(PACustomFieldType.SimpleDropdown);
		}

		public string ToString(PACustomFieldType fieldType)
		{
			switch (fieldType)
			{
			case PACustomFieldType.SimpleDropdown:
				return this.Code ?? "";
			case PACustomFieldType.Dropdown:
				if (!string.IsNullOrEmpty(this.Code) && !string.IsNullOrEmpty(this.Description))
				{
					// FormattedCodeDescription joins the code and the description.
					return this.FormattedCodeDescription;
				}
				if (!string.IsNullOrEmpty(this.Description))
				{
					return this.Description;
				}
				if (!string.IsNullOrEmpty(this.Code))
				{
					return this.Code;
				}
				// Null here means neither code nor description is set, unlike SimpleList, which
				// returns an empty string.
				return null;
			case PACustomFieldType.NonValidated:
				return "";
			default:
				return null;
			}
		}

		public string GetTruncatedCodeDescription(int maxCodeLength, int maxCodeDescriptionLength)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// The ": " separator is added only when a code is present, so a description alone has
			// no leading colon.
			string code = (!string.IsNullOrEmpty(this.Code)) ? this.Code.Substring(0, Math.Min(this.Code.Length, maxCodeLength)) : string.Empty;
			stringBuilder.Append(code);
			if (!string.IsNullOrEmpty(code))
			{
				stringBuilder.Append(": ");
			}
			string description = (!string.IsNullOrEmpty(this.Description)) ? this.Description.Substring(0, Math.Min(this.Description.Length, maxCodeDescriptionLength)) : string.Empty;
			stringBuilder.Append(description);
			return stringBuilder.ToString();
		}

		public ValidateResult Validate()
		{
			ValidateResult validateResult = new ValidateResult();
			int id = this.FieldId;
			// The ids are checked as text of length 1 to 3, so values from 0 to 999 pass and
			// negatives up to -99 also fit.
			if (id.ToString().Length > 3)
				validateResult.AddError("Field Id must be 1 to 3 characters.", "FieldId");
			id = this.ValueId;
			if (id.ToString().Length > 3)
				validateResult.AddError("Field Value Id must be 1 to 3 characters.", "FieldValueId");
			return validateResult;
		}
	}
}
