using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // Mono Page units consumed on a black and white page
    public class RuleConditionMonoUnits : RuleConditionImplNumeric<decimal>
    {
        /// <summary>
        /// Mono units depend on the page count, so this condition waits for the PageCount stage.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                return PAJobProcessingStage.PageCount;
            }
        }

        /// <summary>
        /// Units are decimal, not int, so fractional amounts per page are allowed. The
        /// missing-field error is added first.
        /// </summary>
        public override ValidateResult Validate()
        {
            base.AddMissingFieldError("RuleConditionMonoUnits");
            base.AddValidateResult(base.Validate());
            return base.validateResult;
        }
    }
}
