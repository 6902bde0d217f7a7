/*
 * Matches the job's computer name against the configured string operator and value using the
 * inherited string evaluator.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public partial class RuleConditionComputerName : RuleConditionImplString
    {
        public RuleConditionComputerName()
        {
        }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            return EvaluateString(criteria.Job.ComputerName);
        }
    }
}
