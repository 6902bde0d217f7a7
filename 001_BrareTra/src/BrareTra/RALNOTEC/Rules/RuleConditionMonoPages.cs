using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // Number of black and white pages
    public class RuleConditionMonoPages : RuleConditionImplNumeric<int>
    {
        /// <summary>
        /// The mono page count is only known after page counting, so this condition cannot be
        /// evaluated at an earlier stage.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                return PAJobProcessingStage.PageCount;
            }
        }

        public override ValidateResult Validate()
        {
            // The missing-field error is added before the base numeric checks, so it appears first
            // in the result.
            base.AddMissingFieldError("RuleConditionMonoPages");
            base.AddValidateResult(base.Validate());
            return base.validateResult;
        }
    }
}
