using System;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking the total cost of the job
    /// </summary>
    public class RuleConditionTotalCost : RuleConditionImplNumeric<decimal>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Decimal equality is exact, so 10.00 equals 10 but 9.999 does not.
            if (Operator == NorlaRiaOperatorType.Equals)
                return criteria.JobFiles.JobCost == Value1;
            if (Operator == NorlaRiaOperatorType.NotEquals)
                return criteria.JobFiles.JobCost != Value1;

            if (Operator == NorlaRiaOperatorType.IsLessThanOrEqual)
                return criteria.JobFiles.JobCost <= Value1;
            if (Operator == NorlaRiaOperatorType.IsGreaterThanOrEqual)
                return criteria.JobFiles.JobCost >= Value1;

            // Both range ends are inclusive. With Value1 = 5 and Value2 = 10, costs 5 and 10 are
            // in range. Not In Range is the exact complement.
            if (Operator == NorlaRiaOperatorType.IsInRange)
                return criteria.JobFiles.JobCost >= Value1 && criteria.JobFiles.JobCost <= Value2;
            if (Operator == NorlaRiaOperatorType.IsNotInRange)
                return criteria.JobFiles.JobCost < Value1 || criteria.JobFiles.JobCost > Value2;

            return false;
        }

        /// <summary>
        /// Cost is assigned to a printer, not a user
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            // The cost is only known once a printer is chosen, so this condition cannot be checked
            // at an earlier stage.
            get { return PAJobProcessingStage.Printer; }
        }

        public override ValidateResult Validate()
        {
            ValidateResult result = base.Validate();
            if (result != null)
                return result;

            //Swap values if needed
            if (Operator == NorlaRiaOperatorType.IsInRange || Operator == NorlaRiaOperatorType.IsNotInRange)
            {
                // Reversed bounds are swapped, so entering 10 and 5 is stored as 5 and 10.
                // Evaluate relies on Value1 <= Value2.
                if (Value1 > Value2)
                {
                    decimal swap = Value2;
                    Value2 = Value1;
                    Value1 = swap;
                }
            }

            return null;
        }
    }
}
