/*
 * Rule action that changes nothing in the results and returns true. It limits its latest
 * processing stage to Parse.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDoNotHold : RuleActionImpl
    {
        public override PAJobProcessingStage LatestRuleStage
        {
            get
            {
                return PAJobProcessingStage.Parse;
            }
        }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            return true;
        }
    }
}
