/*
 * String-based rule condition whose Evaluate returns true for any criteria.
 */
namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionApplicationName : RuleConditionImplString
    {
        public RuleConditionApplicationName()
        {
        }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            return true;
        }
    }
}
