/*
 * Rule condition that compares a job's Total_Units against decimal bounds taken from the
 * condition's string values. It supports ordering, equality and inclusive range operators.
 */
using System;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionTotalUnits : RuleConditionImplNumeric<decimal>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // The bounds are parsed from Value and SecondValue on each evaluation. SecondValue is
            // used only by IsInRange and IsNotInRange.
            decimal decValue = this.GetValueFromStr(this.Value);
            decimal decSecondValue = this.GetValueFromStr(this.SecondValue);
            decimal criteriaTotalUnits = criteria.Job.Total_Units;

            switch (this.Operator)
            {
                case RuleOperatorType.IsLessThan:
                    return criteriaTotalUnits < decValue;
                case RuleOperatorType.IsLessThanOrEqual:
                    return criteriaTotalUnits <= decValue;
                case RuleOperatorType.IsGreaterThan:
                    return criteriaTotalUnits > decValue;
                case RuleOperatorType.IsGreaterThanOrEqual:
                    return criteriaTotalUnits >= decValue;
                case RuleOperatorType.IsEqualTo:
                    // Decimal equality ignores trailing zeros, so 3.50 units equals a bound of
                    // 3.5.
                    return criteriaTotalUnits.Equals(decValue);
                case RuleOperatorType.IsNotEqualTo:
                    return !criteriaTotalUnits.Equals(decValue);
                case RuleOperatorType.IsInRange:
                    // The range is inclusive. With bounds of 1.5 and 4, totals of 1.5 and 4 match,
                    // and a total of 4.25 does not.
                    return decValue <= criteriaTotalUnits && decSecondValue >= criteriaTotalUnits;
                case RuleOperatorType.IsNotInRange:
                    // This is the complement of IsInRange, so a total that equals a bound counts
                    // as inside the range.
                    return decValue > criteriaTotalUnits || decSecondValue < criteriaTotalUnits;
            }

            return false;
        }

        public override PAJobProcessingStage EarliestRuleStage
        {
            // This condition reports CostCheck as its earliest stage, like the total cost
            // condition.
            get { return PAJobProcessingStage.CostCheck; }
        }

        public override ValidateResult Validate()
        {
            // Only the base class checks are applied.
            var result = base.Validate();
            return result;
        }
    }
}
