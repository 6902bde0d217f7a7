/*
 * Rule action that sets IgnoreAllLimits on the rule results and returns true, and reports
 * ExecuteAtEveryStage as true.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionIgnoreAllLimits : RuleActionImpl
    {
        public RuleActionIgnoreAllLimits()
            : base()
        {
        }

        public override bool ExecuteAtEveryStage
        {
            get
            {
                return true;
            }
        }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            result.IgnoreAllLimits = true;
            return true;
        }
    }
}
