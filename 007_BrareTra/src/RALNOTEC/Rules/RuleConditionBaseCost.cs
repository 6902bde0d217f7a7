/*
 * Rule condition that compares a job's decimal base cost with the configured value or range, but
 * only once the job's recorded stage has reached pricing; before that, evaluation throws instead
 * of answering.
 */
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionBaseCost : RuleConditionImplNumeric<decimal>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Stages compare by enum order, so any stage ordered before PricingCalculated throws
            // here rather than comparing BaseCost.
            if (criteria.JobData.JobStageComplete < PAJobProcessingStage.PricingCalculated)
            {
                throw new InvalidOperationException("Pricing has not been calculated");
            }
            return EvaluateNumber(criteria.JobData.BaseCost);
        }

        public override PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                return PAJobProcessingStage.PricingCalculated;
            }
        }

        /// <summary>
        /// Adds only the shared numeric check: ordered range bounds, or a non-negative single
        /// value.
        /// </summary>
        public override ValidateResult Validate()
        {
            var res = new ValidateResult(true);
            res.AddResult(ValidateNonNegative());
            return res;
        }
    }
}
