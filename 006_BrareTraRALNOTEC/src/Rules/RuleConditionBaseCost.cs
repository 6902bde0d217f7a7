using System.Runtime.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	/// <summary>
	/// A condition for rules that have cost (eg. RuleBilling)
	/// </summary>
	[DataContract(Namespace = "http://schemas.datacontract.org/BrareTra.ClientServices/2017/10/RuleCondition/BaseCost", Name = "RuleConditionBaseCost")]
	public class RuleConditionBaseCost : RuleConditionImplNumeric<decimal>
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public RuleConditionBaseCost() : base()
		{ }

		/// <summary>
		/// Evaluate to see if this rule matches
		/// </summary>
		/// <param name="criteria">the criteria to evaluate</param>
		/// <returns>true on match</returns>
		internal override bool Evaluate(RuleCriteria criteria)
		{
			// Only job criteria carry a base cost; any other criteria type never matches.
			if (!(criteria is JobCriteria))
			{
				return false;
			}

			JobCriteria jobCriteria = (JobCriteria)criteria;

			return base.EvaluateNumber(jobCriteria.BaseCost);
		}

		/// <summary>
		/// Marks the earliest processing stage at which this condition can be evaluated.
		/// </summary>
		public override PAJobProcessingStage EarliestRuleStage
		{
			get { return PAJobProcessingStage.BeforeCalculatingCost; }
		}

		/// <summary>
		/// Rejects negative bounds; no other limits are applied to a cost.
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
