/*
 * Rule condition that compares a job's Total_Pages against integer bounds parsed from the
 * condition's string values. It supports ordering, equality and inclusive range operators.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionTotalPages : RuleConditionImplNumeric<int>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Both bounds are parsed on every call through the base class's GetValueFromStr. The
            // second bound matters only for range operators.
            int intVal = this.GetValueFromStr(this.Value);
            int secondVal = this.GetValueFromStr(this.SecondValue);

            int totalPages = criteria.Job.Total_Pages;

            switch (this.Operator)
            {
                case (RuleOperatorType.IsLessThan):
                    return totalPages < intVal;
                case (RuleOperatorType.IsLessThanOrEqual):
                    return totalPages <= intVal;
                case (RuleOperatorType.IsGreaterThan):
                    return totalPages > intVal;
                case (RuleOperatorType.IsGreaterThanOrEqual):
                    return totalPages >= intVal;
                case (RuleOperatorType.IsEqualTo):
                    return totalPages == intVal;
                case (RuleOperatorType.IsNotEqualTo):
                    return totalPages != intVal;
                case (RuleOperatorType.IsInRange):
                    // Both ends are inclusive. With bounds of 5 and 10, jobs of 5 through 10 pages
                    // match, and a 4-page or 11-page job does not.
                    return totalPages >= intVal && totalPages <= secondVal;
                case (RuleOperatorType.IsNotInRange):
                    // This is the exact negation of the in-range test, so a page count at either
                    // bound is treated as inside the range.
                    return (totalPages < intVal || totalPages > secondVal);
            }

            return false;
        }

        public override PAJobProcessingStage EarliestRuleStage
        {
            // This condition reports CostCheck as its earliest stage, the same stage as the cost
            // and units conditions.
            get { return PAJobProcessingStage.CostCheck; }
        }

        public override ValidateResult Validate()
        {
            // Validation is left entirely to the base class.
            var result = base.Validate();
            return result;
        }
    }
}
