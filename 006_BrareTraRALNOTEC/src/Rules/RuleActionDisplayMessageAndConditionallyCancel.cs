using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDisplayMessageAndConditionallyCancel : RuleActionImplCancelMessage
    {
        /// <summary>
        /// Returns true unconditionally; no condition is evaluated here.
        /// </summary>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            return true;
        }
    }
}
