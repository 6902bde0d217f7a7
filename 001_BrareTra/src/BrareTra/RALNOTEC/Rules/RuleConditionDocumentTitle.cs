using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Matches the job's document title using the shared string operators.
    /// </summary>
    public partial class RuleConditionDocumentTitle : RuleConditionImplString
    {
        public RuleConditionDocumentTitle()
		{
			
		}

        internal override bool Evaluate(RuleCriteria criteria)
        {
            return EvaluateString(criteria.Job.DocumentName);
        }
    }
}
