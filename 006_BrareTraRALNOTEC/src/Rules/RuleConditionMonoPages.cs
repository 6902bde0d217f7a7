using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition that is met when a job's monochrome page count is/is not/is greater than/is less than/
    /// is less than or equal to/is greater than or equal to a certain number.
    /// </summary>
    public class RuleConditionMonoPages : RuleConditionImplNumeric<Int32>
    {
        /// <summary>
        /// Creates a new instance of RuleConditionMonoPages.
        /// </summary>
        public RuleConditionMonoPages()
            : base()
        { }

        /// <summary>
        /// Evaluates whether this rule criterion is met by the passed-in criteria.
        /// </summary>
        /// <param name="criteria">The criteria by which to resolve this criterion.</param>
        /// <returns>True if this rule criterion is met by the criteria.</returns>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // The value is normalized first so the comparison runs with the form the operator
            // expects.
            NormalizeValueToUseWithOperator();

            // The monochrome page count is known only from Pass2Impression, as EarliestRuleStage
            // states.
            var operand = criteria.JobMonochromePages;

            return EvaluateInternal(operand);
        }

        /// <summary>
        /// Gets the earliest job processing stage by which the criterion has all of the 
        /// information it needs to be completely evaluated.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            // Evaluating before Pass2Impression would compare against a page count that is not yet
            // complete.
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
            // Range errors take precedence; base validation runs only after the value passes.
            ValidateResult result = null;

            // The configured decimal is reduced to an Int32 before the range check, since pages
            // are whole counts.
            Int32 value = NormalizeValueToInt();

            // The allowed range is 0, so a rule can target jobs with no mono pages, up to the
            // driver-wide MaxImgEmittingPagesMono.
            result = ValidateNumeric(value, 0, CriteriaDrivers.PANumericRuleFilterDrivers.MaxImgEmittingPagesMono);

            if (result == null)
                result = base.Validate();

            return result;
        }
    }
}
