/*
 * Matches the job's logical colour page count against the configured integer bounds from the
 * JobWithPages stage on; negative bounds fail validation.
 */
using System.Linq.Expressions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	public partial class RuleConditionColorPages : RuleConditionImplNumeric<int> 
	{
       public override PAJobProcessingStage EarliestRuleStage { get { return PAJobProcessingStage.JobWithPages; } }

	    public RuleConditionColorPages()
	    {
		    
	    }

	    internal override bool Evaluate(RuleCriteria criteria)
	    {
	        // The page count widens to decimal for comparison.
	        return EvaluateNumber(criteria.Calculations.LogicalColorPages);
	    }

	    public override ValidateResult Validate()
	    {
	        return ValidateNonNegative();
	    }

	}
}
