/*
 * String condition on the job's workstation name, matched case-insensitively through the inherited
 * string operators.
 */
namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionComputerName : RuleConditionImplString
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            return EvaluateString(criteria.JobData.WorkstationName);
        }
    }
}
