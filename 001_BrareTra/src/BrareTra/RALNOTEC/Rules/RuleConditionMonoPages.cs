/*
 * Numeric rule condition that compares a job's logical black and white page count with its
 * configured values, and whose validation rejects negative values.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // Number of black and white pages
    public partial class RuleConditionMonoPages : RuleConditionImplNumeric<int>
    {
        /// <summary>
        /// The earliest stage is JobWithPages because the condition reads calculated page counts.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                return PAJobProcessingStage.JobWithPages;
            }
        }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            return EvaluateNumber(criteria.Calculations.LogicalBWPages);
        }

        public override ValidateResult Validate()
        {
            return ValidateNonNegative();
        }
    }
}
