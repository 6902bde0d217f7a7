using System.Runtime.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	/// <summary>
	/// A condition for rules that have color units
	/// </summary>
	[DataContract(Namespace = "http://schemas.datacontract.org/BrareTra.ClientServices/2017/07/RuleCondition/ColorUnits", Name = "RuleConditionColorUnits")]
	public class RuleConditionColorUnits : RuleConditionImplNumeric<decimal>
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RuleConditionColorUnits()
			: base()
		{ }

		/// <summary>
		/// Evaluate to see if this rule matches
		/// </summary>
		internal override bool Evaluate(RuleCriteria criteria)
		{
			// Only job criteria carry colour units; other criteria never match.
			if (!(criteria is JobCriteria))
			{
				return false;
			}

			JobCriteria jobCriteria = (JobCriteria)criteria;

			// Colour units are decimal, so bounds may be fractional, such as 1.5.
			return base.EvaluateNumber(jobCriteria.ColorUnits);
		}

		public override PAJobProcessingStage EarliestRuleStage
		{
			get { return PAJobProcessingStage.BeforeCapture; }
		}

		/// <summary>
		/// Refuses negative bounds, since a job cannot have negative colour units.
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
