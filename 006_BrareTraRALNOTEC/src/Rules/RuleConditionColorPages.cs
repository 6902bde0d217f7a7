using System.Runtime.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	/// <summary>
	/// A condition for rules that have color pages
	/// </summary>
	[DataContract(Namespace = "http://schemas.datacontract.org/BrareTra.ClientServices/2017/07/RuleCondition/ColorPages", Name = "RuleConditionColorPages")]
	public class RuleConditionColorPages : RuleConditionImplNumeric<int>
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RuleConditionColorPages()
			: base()
		{ }

		/// <summary>
		/// Evaluate to see if this rule matches
		/// </summary>
		internal override bool Evaluate(RuleCriteria criteria)
		{
			// Only job criteria carry colour page counts; other criteria never match.
			if (!(criteria is JobCriteria))
			{
				return false;
			}

			JobCriteria jobCriteria = (JobCriteria)criteria;

			// The int page count widens to decimal for comparison.
			return base.EvaluateNumber(jobCriteria.ColorPages);
		}

		public override PAJobProcessingStage EarliestRuleStage
		{
			get { return PAJobProcessingStage.BeforeCapture; }
		}

		/// <summary>
		/// Negative page counts cannot occur, so a negative bound is refused.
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
