using System;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking the total cost of the job
    /// </summary>
    public partial class RuleConditionTotalCost : RuleConditionImplNumeric<decimal>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Decimal equality is exact, so 10.00 equals 10 but 9.999 does not.
            if (Operator == RuleOperatorType.Is)
                return criteria.Calculations.TotalCost == ValueOne;
            if (Operator == RuleOperatorType.IsNot)
                return criteria.Calculations.TotalCost != ValueOne;

            if (Operator == RuleOperatorType.IsLessThanOrEqual)
                return criteria.Calculations.TotalCost <= ValueOne;
            if (Operator == RuleOperatorType.IsGreaterThanOrEqual)
                return criteria.Calculations.TotalCost >= ValueOne;
            if (Operator == RuleOperatorType.IsLessThan)
                return criteria.Calculations.TotalCost < ValueOne;
            if (Operator == RuleOperatorType.IsGreaterThan)
                return criteria.Calculations.TotalCost > ValueOne;

            // Both range ends are inclusive. With ValueOne = 5 and ValueTwo = 10, costs 5 and 10 are
            // in range. Not In Range is the exact complement.
            if (Operator == RuleOperatorType.IsInRange)
                return criteria.Calculations.TotalCost >= ValueOne && criteria.Calculations.TotalCost <= ValueTwo;
            if (Operator == RuleOperatorType.IsNotInRange)
                return criteria.Calculations.TotalCost < ValueOne || criteria.Calculations.TotalCost > ValueTwo;

            return false;
        }

        /// <summary>
        /// Cost is assigned to a printer, not a user
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            // The cost is only known once a printer is chosen, so this condition cannot be checked
            // at an earlier stage.
            get { return PAJobProcessingStage.JobBeforePages; }
        }

        public override ValidateResult Validate()
        {
            ValidateResult result = base.Validate();
            if (result != null)
                return result;

            //Swap values if needed
            if (Operator == RuleOperatorType.IsInRange || Operator == RuleOperatorType.IsNotInRange)
            {
                // Reversed bounds are swapped, so entering 10 and 5 is stored as 5 and 10.
                // Evaluate relies on ValueOne <= ValueTwo.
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
