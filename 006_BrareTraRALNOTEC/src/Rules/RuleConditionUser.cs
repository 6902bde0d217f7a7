/*
 * Rule condition that reports the enum's default as its earliest stage and evaluates true for any
 * criteria, so it never fails a rule.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionUser : RuleConditionImplObject
    {
        public override PAJobProcessingStage EarliestRuleStage
        {
            get { return default(PAJobProcessingStage); }
        }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            return true;
        }
    }
}
