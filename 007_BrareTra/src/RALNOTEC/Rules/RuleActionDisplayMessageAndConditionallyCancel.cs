/*
 * Defines a rule action on the same base as its sibling whose Execute override also returns true
 * without reading either argument.
 */
using System.Runtime.CompilerServices;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDisplayMessageAndConditionallyCancel : RuleActionImplCancelMessage
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleActionDisplayMessageAndConditionallyCancel()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // Any results or criteria, null included, give true, so nothing here makes the outcome
            // vary.
            return true;
        }
    }

}
