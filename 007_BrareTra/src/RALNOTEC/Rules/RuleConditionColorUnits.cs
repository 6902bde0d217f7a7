/*
 * Numeric condition on the job's decimal color units, gated on page data processing like the color
 * page count; evaluating earlier throws InvalidOperationException.
 */
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionColorUnits : RuleConditionImplNumeric<decimal>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Stage gate uses enum ordering; every stage before PageDataProcessed is rejected.
            if (criteria.JobData.JobStageComplete < PAJobProcessingStage.PageDataProcessed)
            {
                throw new InvalidOperationException("Page Data has not been analyzed");
            }
            return EvaluateNumber(criteria.JobData.ColorUnits);
        }

        public override PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                return PAJobProcessingStage.PageDataProcessed;
            }
        }

        /// <summary>
        /// Reuses the shared numeric check for negative values and reversed range bounds.
        /// </summary>
        public override ValidateResult Validate()
        {
            var result = new ValidateResult(true);
            result.AddResult(ValidateNonNegative());
            return result;
        }
    }
}
