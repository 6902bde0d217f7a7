/*
 * Matches the job's copy count, taken from its cost drivers, against integer bounds and rejects
 * negative bounds at validation.
 */
using System.Linq.Expressions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	public partial class RuleConditionCopies : RuleConditionImplNumeric<int> 
	{
        public RuleConditionCopies()
		{
			
		}

	    internal override bool Evaluate(RuleCriteria criteria)
	    {
	        return EvaluateNumber(criteria.Job.CostDrivers.Copies);
	    }

        public override ValidateResult Validate()
	    {
	        return ValidateNonNegative();
	    }
    }
}
