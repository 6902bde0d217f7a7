/*
 * Numeric condition that compares the job's monochrome click units, held as a decimal, with the
 * configured value.
 */
using BrareTra.RALNOTEC.Core;
using BrareTra.RALNOTEC.Evaluation;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionMonoUnits : RuleConditionImplNumeric<decimal>
    {
        #region [ Implementation : RuleSupplier ]

        internal override bool Evaluate(RuleCriteria criteria)
        {
	        if (criteria == null) return false;
	        // The unit count is taken from MonoClicks.Value.
	        return this.EvaluateValue(this.ParCondition_Value, criteria.MonoClicks.Value);
		}

        /// <summary>
        /// MonochromeCostCalculation is the earliest stage at which this rule applies.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage => PAJobProcessingStage.MonochromeCostCalculation;

        public override ValidateResult Validate()
        {
            return base.Validate();
        }

        #endregion [ Implementation : RuleSupplier ]
    }
}
