using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// The action of a rule that changes nothing: a job it matches passes on as it is. Such a rule serves as
    /// another rule's condition (RuleConditionOtherRule); its condition list is flagged Pass (RuleController).
    /// </summary>
    public class RuleActionPass : RuleActionImpl
    {
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            return true;
        }
    }
}
