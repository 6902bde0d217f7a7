using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDisplayMessageAndContinue : RuleActionImplMessage
    {
        /// <summary>
        /// Returns true without changing the result or criteria.
        /// </summary>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            return true;
        }
    }
}
