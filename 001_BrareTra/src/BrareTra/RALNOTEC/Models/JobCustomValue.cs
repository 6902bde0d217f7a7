/*
 * Records one job's chosen value for a custom field, with the value's code, description, cost
 * modifier and budget figures. Validate accepts the record when it names a field or carries a
 * code.
 */
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
	/// <summary>
	/// Used to track the Job's selection of Custom Fields.
	/// </summary>
	public class JobCustomValue
	{
		#region Data Members

		private int jobId;
		private int valueId;
		private int fieldId;
		private string code;
		private string description;
		private CostModifier modifier;
		private bool useBudget;
		private decimal budgetRemaining;

		#endregion

		#region Constructor

		public JobCustomValue()
		{
			// Zero ids mark an unset selection, and Validate does not count FieldId 0 as naming a
			// field.
			JobId = 0;
			ValueId = 0;
			FieldId = 0;
		}

		public JobCustomValue(CustomFieldValue from)
		{
		}

		#endregion

		#region Properties

		public int JobId
		{
			get { return jobId; }
			set { jobId = value; }
		}

		public int ValueId
		{
			get { return valueId; }
			set { valueId = value; }
		}

		public int FieldId
		{
			get { return fieldId; }
			set { fieldId = value; }
		}

		public string Code
		{
			get { return code; }
			set { code = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public CostModifier Modifier
		{
			get { return modifier; }
			// Only code in the same assembly can set the modifier; outside callers can only read
			// it.
			internal set { modifier = value; }
		}

		public bool UseBudget
		{
			get { return useBudget; }
			set { useBudget = value; }
		}

		public decimal BudgetRemaining
		{
			get { return budgetRemaining; }
			set { budgetRemaining = value; }
		}

		#endregion

		/// <summary>
		/// A job's selection names its field, or carries the code of its value.
		/// </summary>
		public ValidateResult Validate()
		{
			// The record passes when FieldId is positive or Code is non-empty. For example,
			// FieldId 0 with a null or empty Code fails, while FieldId 3 passes whatever Code
			// holds.
			return new ValidateResult(FieldId > 0 || !string.IsNullOrEmpty(Code), "A job's custom field value needs its field or its code.");
		}
	}

}
