using System;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Compares the job's total units as a decimal against the configured value or range.
    /// </summary>
    public class RuleConditionTotalUnits : RuleConditionImplNumeric<decimal>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            decimal decValue = this.GetValueFromStr(this.Value);
            decimal decSecondValue = this.GetValueFromStr(this.SecondValue);
            decimal criteriaTotalUnits = criteria.Job.Total_Units;

            switch (this.Operator)
            {
                case NorlaRiaOperatorType.IsLessThan:
                    return criteriaTotalUnits < decValue;
                case NorlaRiaOperatorType.IsLessThanOrEqual:
                    return criteriaTotalUnits <= decValue;
                case NorlaRiaOperatorType.IsGreaterThan:
                    return criteriaTotalUnits > decValue;
                case NorlaRiaOperatorType.IsGreaterThanOrEqual:
                    return criteriaTotalUnits >= decValue;
                case NorlaRiaOperatorType.IsEqualTo:
                    return criteriaTotalUnits.Equals(decValue);
                case NorlaRiaOperatorType.IsNotEqualTo:
                    return !criteriaTotalUnits.Equals(decValue);
                case NorlaRiaOperatorType.IsInRange:
                    // The range is inclusive at both ends. IsNotInRange below is its exact
                    // complement.
                    return decValue <= criteriaTotalUnits && decSecondValue >= criteriaTotalUnits;
                case NorlaRiaOperatorType.IsNotInRange:
                    return decValue > criteriaTotalUnits || decSecondValue < criteriaTotalUnits;
            }

            return false;
        }

        /// <summary>
        /// Reports the cost-check stage as the earliest stage at which this condition applies.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            get { return PAJobProcessingStage.CostCheck; }
        }

        public override ValidateResult Validate()
        {
            var result = base.Validate();
            return result;
        }
    }
}
