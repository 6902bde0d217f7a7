using System;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking the total number of units charged
    /// </summary>
    public class RuleConditionTotalUnits : RuleConditionImplNumeric<decimal>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            if (Operator == NorlaRiaOperatorType.Equals)
                return criteria.JobFiles.JobUnits == Value1;
            if (Operator == NorlaRiaOperatorType.NotEquals)
                return criteria.JobFiles.JobUnits != Value1;

            if (Operator == NorlaRiaOperatorType.IsLessThanOrEqual)
                return criteria.JobFiles.JobUnits <= Value1;
            if (Operator == NorlaRiaOperatorType.IsGreaterThanOrEqual)
                return criteria.JobFiles.JobUnits >= Value1;

            // Both ends are inclusive, and Not In Range is the exact complement.
            if (Operator == NorlaRiaOperatorType.IsInRange)
                return criteria.JobFiles.JobUnits >= Value1 && criteria.JobFiles.JobUnits <= Value2;
            if (Operator == NorlaRiaOperatorType.IsNotInRange)
                return criteria.JobFiles.JobUnits < Value1 || criteria.JobFiles.JobUnits > Value2;

            return false;
        }

        /// <summary>
        /// Units are assigned for printers, PAUser.Units is used for user unit balance
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            // These are the units charged for this job, not the user's unit balance.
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
                // Reversed bounds are swapped, so 50 and 10 are stored as 10 and 50 before
                // Evaluate runs.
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
