/*
 * Defines a rule action whose Execute override ignores both its results and criteria arguments and
 * returns true.
 */
using System.Runtime.CompilerServices;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDisplayMessageAndCancel : RuleActionImplCancelMessage
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleActionDisplayMessageAndCancel()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // Returns true for any input, null arguments included, because neither argument is
            // read.
            return true;
        }
    }
}
