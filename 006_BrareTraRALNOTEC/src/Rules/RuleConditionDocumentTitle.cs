using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Criterion that is met when the document name is/is not equal to a value.
    /// </summary>
    public class RuleConditionDocumentTitle : RuleConditionImplString
    {
        /// <summary>
        /// Creates a new instance of RuleConditionDocumentTitle.
        /// </summary>
        public RuleConditionDocumentTitle() : base() { }

        /// <summary>Evaluates whether this rule criterion is met by the passed-in criteria.</summary>
        /// <param name="criteria">The <see cref="RuleCriteria"/> against which this rule criterion is evaluated.</param>
        /// <returns>True if this rule criterion is met by the criteria.</returns>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // The title is read straight from the criteria and compared as a string; how null or
            // empty titles match is left to the string base class.
            var operand = criteria.DocumentTitle;

            // This condition does not call NormalizeValueToUseWithOperator, unlike the other
            // conditions here, so the configured value is used as stored.
            return EvaluateInternal(operand);
        }
    }
}
