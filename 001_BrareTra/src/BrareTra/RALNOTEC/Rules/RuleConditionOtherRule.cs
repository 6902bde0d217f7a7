using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // Was another "smaller" rule also applied to a job?
    public partial class RuleConditionOtherRule : RuleConditionImplObject
    {
        Rule _otherRule;

        public override PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                // Marked for PreProcess, the earliest stage named here, so it is available before
                // page counting.
                return PAJobProcessingStage.JobInitialization;
            }
        }

        public override ValidateResult Validate()
        {
            // Returns an empty result, so this condition never reports validation errors.
            ValidateResult vr = new ValidateResult();

            return vr;
        }

        public Rule OtherRule { get; set; }

        /// <summary>
        /// Whether the conditions of the rule chosen by id also hold for the job.
        /// </summary>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            var other = criteria.CustomRules == null ? null : criteria.CustomRules.Find(r => r.CustomRuleId == MatchToObjectId) as RuleImpl;
            bool matches = other != null && other.ConditionsAreMet(criteria);
            return Operator == RuleOperatorType.IsNot ? !matches : matches;
        }
    }
}
