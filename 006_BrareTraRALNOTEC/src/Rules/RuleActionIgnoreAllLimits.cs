/*
 * Rule action that changes nothing in the results and returns true. It overrides
 * ExecuteAtEveryStage with the same true value the base returns.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionIgnoreAllLimits : RuleActionImpl
    {
        public override bool ExecuteAtEveryStage
        {
            get
            {
                return true;
            }
        }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            return true;
        }
    }
}
