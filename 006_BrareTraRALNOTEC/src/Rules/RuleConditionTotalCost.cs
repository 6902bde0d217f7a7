/*
 * Rule condition that compares a job's Total_Cost against one or two decimal bounds parsed from
 * the condition's string values. It supports ordering, equality and inclusive range operators.
 */
using System;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionTotalCost : RuleConditionImplNumeric<decimal>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Both bounds are parsed from text on every evaluation. SecondValue is read only by
            // the two range operators.
            decimal decValue = this.GetValueFromStr(this.Value);
            decimal decSecondValue = this.GetValueFromStr(this.SecondValue);
            decimal criteriaTotalCost = criteria.Job.Total_Cost;

            switch (this.Operator)
            {
                case RuleOperatorType.IsLessThan:
                    return criteriaTotalCost < decValue;
                case RuleOperatorType.IsLessThanOrEqual:
                    return criteriaTotalCost <= decValue;
                case RuleOperatorType.IsGreaterThan:
                    return criteriaTotalCost > decValue;
                case RuleOperatorType.IsGreaterThanOrEqual:
                    return criteriaTotalCost >= decValue;
                case RuleOperatorType.IsEqualTo:
                    // Decimal Equals compares numeric value, so a cost of 5.0 equals a bound of
                    // 5.00.
                    return criteriaTotalCost.Equals(decValue);
                case RuleOperatorType.IsNotEqualTo:
                    return !criteriaTotalCost.Equals(decValue);
                case RuleOperatorType.IsInRange:
                    // The range is inclusive at both ends. With bounds of 10 and 20, a cost of 20
                    // matches and a cost of 20.01 does not.
                    return decValue <= criteriaTotalCost && decSecondValue >= criteriaTotalCost;
                case RuleOperatorType.IsNotInRange:
                    // This is the exact complement of IsInRange, so a cost that equals either
                    // bound is not out of range.
                    return decValue > criteriaTotalCost || decSecondValue < criteriaTotalCost;
            }

            return false;
        }

        /// <summary>
        /// CostCheck is reported as the earliest processing stage for this condition.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            get { return PAJobProcessingStage.CostCheck; }
        }

        public override ValidateResult Validate()
        {
            // No checks are added beyond those of the base class.
            var result = base.Validate();
            return result;
        }
    }
}
