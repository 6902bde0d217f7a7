using System;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking the total # of pages for the job
    /// </summary>
    public class RuleConditionTotalPages : RuleConditionImplNumeric<int> 
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Only operators listed here can match. Any other operator returns false.
            if (Operator == NorlaRiaOperatorType.Equals)
                return criteria.JobFiles.JobPages == Value1;
            if (Operator == NorlaRiaOperatorType.NotEquals)
                return criteria.JobFiles.JobPages != Value1;

            if (Operator == NorlaRiaOperatorType.IsLessThanOrEqual)
                return criteria.JobFiles.JobPages <= Value1;
            if (Operator == NorlaRiaOperatorType.IsGreaterThanOrEqual)
                return criteria.JobFiles.JobPages >= Value1;

            // Both ends are inclusive. With 1 and 20, jobs of 1 and 20 pages are in range. Not In
            // Range is the exact complement.
            if (Operator == NorlaRiaOperatorType.IsInRange)
                return criteria.JobFiles.JobPages >= Value1 && criteria.JobFiles.JobPages <= Value2;
            if (Operator == NorlaRiaOperatorType.IsNotInRange)
                return criteria.JobFiles.JobPages < Value1 || criteria.JobFiles.JobPages > Value2;

            return false;
        }

        /// <summary>
        /// The page count is checked from the printer stage, the same as cost and units.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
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
                // Range bounds are put in order here so that Evaluate's inclusive checks see
                // Value1 <= Value2.
                if (Value1 > Value2)
                {
                    int swap = Value2;
                    Value2 = Value1;
                    Value1 = swap;
                }
            }

            return null;
        }
    }
}
