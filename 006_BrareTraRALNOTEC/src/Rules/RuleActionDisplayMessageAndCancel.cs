using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDisplayMessageAndCancel : RuleActionImplCancelMessage
    {
        /// <summary>
        /// Returns true without touching the result or criteria.
        /// </summary>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            return true;
        }
    }
}
