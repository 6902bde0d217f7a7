using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // Was another "smaller" rule also applied to a job?
    public class RuleConditionOtherRule : RuleConditionImplObject
    {
        Rule _otherRule;

        public override PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                // Marked for PreProcess, the earliest stage named here, so it is available before
                // page counting.
                return PAJobProcessingStage.PreProcess;
            }
        }

        public override ValidateResult Validate()
        {
            // Returns an empty result, so this condition never reports validation errors.
            ValidateResult vr = new ValidateResult();

            return vr;
        }

        public Rule OtherRule { get; set; }
    }
}
