/*
 * Matches the job's total colour units against the configured decimal bounds from the JobWithPages
 * stage on; Validate rejects a negative ValueOne, and a negative ValueTwo for range operators.
 */
using System.Linq.Expressions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	public partial class RuleConditionColorUnits : RuleConditionImplNumeric<decimal>
    {
        public override PAJobProcessingStage EarliestRuleStage { get { return PAJobProcessingStage.JobWithPages; } }

        public RuleConditionColorUnits()
		{
			
		}

        internal override bool Evaluate(RuleCriteria criteria)
        {
            return EvaluateNumber(criteria.Calculations.TotalColorUnits);
        }

        public override ValidateResult Validate()
        {
            return ValidateNonNegative();
        }
	}
}
