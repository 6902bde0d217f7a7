/*
 * Rule action whose Execute marks the rule results to ignore balances, also sets the flag
 * recording that this choice was made, and returns true.
 */
using BrareTra.RALNOTEC.Models;
using System.Web;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDoNotDeductFromBalance : RuleActionImpl
    {
        public RuleActionDoNotDeductFromBalance()
            : base()
        {
        }


        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            result.IgnoreBalances = true;
            result.IgnoreBalancesSet = true;
            return true;
        }

    }
}
