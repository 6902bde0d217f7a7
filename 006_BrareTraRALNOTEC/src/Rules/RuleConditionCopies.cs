using System.Runtime.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	/// <summary>
	/// A condition for rules that have copies
	/// </summary>
	[DataContract(Namespace = "http://schemas.datacontract.org/BrareTra.ClientServices/2017/07/RuleCondition/Copies", Name = "RuleConditionCopies")]
	public class RuleConditionCopies : RuleConditionImplNumeric<int>
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RuleConditionCopies()
			: base()
		{ }

		/// <summary>
		/// Evaluate to see if this rule matches
		/// </summary>
		internal override bool Evaluate(RuleCriteria criteria)
		{
			// Only job criteria carry a copy count; other criteria never match.
			if (!(criteria is JobCriteria))
			{
				return false;
			}

			JobCriteria jobCriteria = (JobCriteria)criteria;

			// This condition does not override EarliestRuleStage, so that value comes from the
			// base class.
			return base.EvaluateNumber(jobCriteria.Copies);
		}

		/// <summary>
		/// Rejects negative bounds on the copy count.
		/// </summary>
		public override ValidateResult Validate()
		{
			ValidateResult validate = base.ValidateNonNegative();
			if (validate.IsValid == false)
			{
				return validate;
			}

			return new ValidateResult(this, true);
		}
	}
}
