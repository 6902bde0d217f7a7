/*
 * Compares the job's total charged units, a decimal, with one or two bounds for each comparison
 * and range operator; Validate puts the range bounds in order before Evaluate uses them.
 */
using System;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking the total number of units charged
    /// </summary>
    public partial class RuleConditionTotalUnits : RuleConditionImplNumeric<decimal>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            if (Operator == RuleOperatorType.Is)
                return criteria.Calculations.TotalUnits == ValueOne;
            if (Operator == RuleOperatorType.IsNot)
                return criteria.Calculations.TotalUnits != ValueOne;

            if (Operator == RuleOperatorType.IsLessThanOrEqual)
                return criteria.Calculations.TotalUnits <= ValueOne;
            if (Operator == RuleOperatorType.IsGreaterThanOrEqual)
                return criteria.Calculations.TotalUnits >= ValueOne;
            if (Operator == RuleOperatorType.IsLessThan)
                return criteria.Calculations.TotalUnits < ValueOne;
            if (Operator == RuleOperatorType.IsGreaterThan)
                return criteria.Calculations.TotalUnits > ValueOne;

            // Ends are inclusive: with ValueOne 1.5 and ValueTwo 4, totals of 1.5 and 4 are in
            // range and 4.01 is not.
            if (Operator == RuleOperatorType.IsInRange)
                return criteria.Calculations.TotalUnits >= ValueOne && criteria.Calculations.TotalUnits <= ValueTwo;
            if (Operator == RuleOperatorType.IsNotInRange)
                return criteria.Calculations.TotalUnits < ValueOne || criteria.Calculations.TotalUnits > ValueTwo;

            // An operator not handled above makes the condition fail.
            return false;
        }

        /// <summary>
        /// Units are assigned for printers, PAUser.Units is used for user unit balance
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            // JobBeforePages is returned as the earliest stage for this condition.
            get { return PAJobProcessingStage.JobBeforePages; }
        }

        public override ValidateResult Validate()
        {
            // A non-null base result is a validation failure and is returned unchanged, skipping
            // the swap.
            ValidateResult result = base.Validate();
            if (result != null)
                return result;

            //Swap values if needed
            if (Operator == RuleOperatorType.IsInRange || Operator == RuleOperatorType.IsNotInRange)
            {
                // Only range operators swap, so 6.5 and 2 become 2 and 6.5; single-value operators
                // leave ValueTwo as entered.
                if (ValueOne > ValueTwo)
                {
                    decimal swap = ValueTwo;
                    ValueTwo = ValueOne;
                    ValueOne = swap;
                }
            }

            return null;
        }
    }
}
