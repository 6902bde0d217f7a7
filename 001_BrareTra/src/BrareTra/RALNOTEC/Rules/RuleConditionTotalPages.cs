/*
 * Compares the job's logical page count with one or two integer bounds for each comparison and
 * range operator; Validate orders the bounds so the range checks hold.
 */
using System;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking the total # of pages for the job
    /// </summary>
    public partial class RuleConditionTotalPages : RuleConditionImplNumeric<int> 
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            if (Operator == RuleOperatorType.Is)
                return criteria.Calculations.LogicalPages == ValueOne;
            if (Operator == RuleOperatorType.IsNot)
                return criteria.Calculations.LogicalPages != ValueOne;

            if (Operator == RuleOperatorType.IsLessThanOrEqual)
                return criteria.Calculations.LogicalPages <= ValueOne;
            if (Operator == RuleOperatorType.IsGreaterThanOrEqual)
                return criteria.Calculations.LogicalPages >= ValueOne;
            if (Operator == RuleOperatorType.IsLessThan)
                return criteria.Calculations.LogicalPages < ValueOne;
            if (Operator == RuleOperatorType.IsGreaterThan)
                return criteria.Calculations.LogicalPages > ValueOne;

            // Both ends are inclusive: with ValueOne 3 and ValueTwo 7, jobs of 3 and 7 pages are
            // in range and 2 or 8 are not; Not In Range is the exact complement.
            if (Operator == RuleOperatorType.IsInRange)
                return criteria.Calculations.LogicalPages >= ValueOne && criteria.Calculations.LogicalPages <= ValueTwo;
            if (Operator == RuleOperatorType.IsNotInRange)
                return criteria.Calculations.LogicalPages < ValueOne || criteria.Calculations.LogicalPages > ValueTwo;

            // An operator not handled above makes the condition fail.
            return false;
        }

        public override PAJobProcessingStage EarliestRuleStage
        {
            get { return PAJobProcessingStage.JobBeforePages; }
        }

        public override ValidateResult Validate()
        {
            // Base validation runs first, and any result it returns is passed back before the
            // bounds are touched.
            ValidateResult result = base.Validate();
            if (result != null)
                return result;

            //Swap values if needed
            if (Operator == RuleOperatorType.IsInRange || Operator == RuleOperatorType.IsNotInRange)
            {
                // Range bounds are put in order here so that Evaluate's inclusive checks see
                // ValueOne <= ValueTwo.
                if (ValueOne > ValueTwo)
                {
                    // Entering 9 and 4 stores 4 and 9, so the inclusive range in Evaluate sees
                    // ValueOne <= ValueTwo.
                    int swap = ValueTwo;
                    ValueTwo = ValueOne;
                    ValueOne = swap;
                }
            }

            // Null reports no errors, matching how the base result is tested above.
            return null;
        }
    }
}
