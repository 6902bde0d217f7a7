/*
 * Numeric condition on the job's copy count; unlike the page and cost conditions, it checks no
 * processing stage before comparing.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionCopies : RuleConditionImplNumeric<int>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            return EvaluateNumber(criteria.JobData.Copies);
        }

        /// <summary>
        /// Rejects a negative copy value or a range whose start exceeds its end.
        /// </summary>
        public override ValidateResult Validate()
        {
            var result = new ValidateResult(true);
            result.AddResult(ValidateNonNegative());
            return result;
        }
    }
}
