/*
 * Rule action whose Execute changes nothing in the results and always returns true.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDoNotDeductFromBalance : RuleActionImpl
    {
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            return true;
        }
    }
}
