/*
 * Numeric condition that compares the job's monochrome page count with the configured integer
 * value.
 */
using Newtonsoft.Json.Linq;

using BrareTra.RALNOTEC.Instrumentation;
using BrareTra.RALNOTEC.Core;
using BrareTra.RALNOTEC.Evaluation;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionMonoPages : RuleConditionImplNumeric<int>
    {
        #region [ Implementation : RuleSupplier ]

        internal override bool Evaluate(RuleCriteria criteria)
        {
	        if (criteria == null) return false;
	        // The count is taken from MonoPages.Value.
	        return this.EvaluateValue(this.ParCondition_Value, criteria.MonoPages.Value);
		}

        /// <summary>
        /// Reports MonochromePageCount as the earliest processing stage at which this rule applies.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage => PAJobProcessingStage.MonochromePageCount;

        /// <summary>
        /// This override only returns the base validation result.
        /// </summary>
        public override ValidateResult Validate()
        {
            return base.Validate();
        }

        #endregion [ Implementation : RuleSupplier ]
    }
}
