using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // Mono Page units consumed on a black and white page
    public partial class RuleConditionMonoUnits : RuleConditionImplNumeric<decimal>
    {
        /// <summary>
        /// Mono units depend on the page count, so this condition waits for the PageCount stage.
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
            return EvaluateNumber(criteria.Calculations.TotalBWUnits);
        }

        /// <summary>
        /// Units are decimal, not int, so fractional amounts per page are allowed.
        /// </summary>
        public override ValidateResult Validate()
        {
            return ValidateNonNegative();
        }
    }
}
