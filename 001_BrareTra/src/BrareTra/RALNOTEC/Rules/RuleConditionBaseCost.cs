/*
 * Matches a job's base cost against the configured numeric bounds from the JobWithPages stage on,
 * and rejects negative bounds.
 */
using System.Linq.Expressions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	public class RuleConditionBaseCost : RuleConditionImplNumeric<decimal>
	{
        public override PAJobProcessingStage EarliestRuleStage { get { return PAJobProcessingStage.JobWithPages; } }

        public RuleConditionBaseCost()
		{
			
		}

	    internal override bool Evaluate(RuleCriteria criteria)
	    {
            // Example: 10 black-and-white units at 0.05 plus 2 colour units at 0.20 gives a cost
            // of 0.90.
            return EvaluateNumber(criteria.Calculations.TotalBWUnits * criteria.Calculations.ActualBWUnitCost + criteria.Calculations.TotalColorUnits * criteria.Calculations.ActualColorUnitCost);
	    }

        public override ValidateResult Validate()
	    {
	        return ValidateNonNegative();
	    }
	}
}
