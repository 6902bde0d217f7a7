using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition that is met when a job's monochrome units are/are not/are greater than/
    /// are less than/are less than or equal to/
    /// are greater than or equal to a certain number.
    /// </summary>
    public class RuleConditionMonoUnits : RuleConditionImplNumeric<decimal>
    {
        /// <summary>
        /// Creates a new instance of RuleConditionMonoUnits.
        /// </summary>
        public RuleConditionMonoUnits() : base() { }

        /// <summary>
        /// Evaluates whether this rule criterion is met by the passed-in criteria.
        /// </summary>
        /// <param name="criteria">The criteria by which to resolve this criterion.</param>
        /// <returns>True if this rule criterion is met by the criteria.</returns>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // The value is normalized before every comparison.
            NormalizeValueToUseWithOperator();
            // Units are decimal, unlike page counts, so fractional thresholds compare without
            // truncation.
            var operand = criteria.JobMonochromeUnits;

            return EvaluateInternal(operand);
        }

        /// <summary>
        /// Gets the earliest job processing stage by which the criterion  has all of the 
        /// information it needs to be completely evaluated.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            // Unit counts are complete only from Pass2Impression, so earlier stages must not
            // decide this condition.
            get { return PAJobProcessingStage.Pass2Impression; }
        }

        /// <summary>
        /// Validates the condition's internal state and any data that is intended to be
        /// passed to InputParams to ensure it is valid.
        /// </summary>
        /// <returns>A result noting the first validation error encountered, or null if
        /// no validation error.</returns>
        public override ValidateResult Validate()
        { 
            // Only the base checks apply here; no range limit is placed on the unit threshold.
            ValidateResult result = null;

            result = base.Validate();

            return result;
        }
    }
}
