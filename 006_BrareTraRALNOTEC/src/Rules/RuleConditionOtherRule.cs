using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition that is met when another rule is/is not satisfied.
    /// </summary>
    public class RuleConditionOtherRule : RuleConditionImplObject
    {
        /// <summary>
        /// Creates a new instance of RuleConditionOtherRule.
        /// </summary>
        public RuleConditionOtherRule()
            : base() { }

        /// <summary>
        /// Evaluates whether this rule criterion is met by the passed-in criteria.
        /// </summary>
        /// <param name="criteria">The criteria by which to resolve this criterion.</param>
        /// <returns>True if this rule criterion is met by the criteria.</returns>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // RuleSatisfiedResults maps rule ids to their outcomes, which must come from rules
            // evaluated earlier in the run.
            var operand = criteria.RuleSatisfiedResults;

            // With no results at all, the condition is never met, whatever the operator.
            if (null == operand)
                return false;
            
            // Note that there may be two results in the dictionary for this rule,
            // one for a "true" evaluation and one for a false. Specifying whether
            // we want one or the other is the job of the operand (this condition,
            // and requires that the one and ONLY the one that don't match the operator
            // have a return of "false." So if we use an operator of "Is" we return the
            // result of operand[true] UNLESS operand[true] is false because there is
            // also operand[false] which supercedes the results of operand[true].
            var excluded = ExcludedIncludedRules.Excluded;

            // A missing OtherRule or an id absent from the results counts as Excluded, so an
            // unevaluated rule does not raise an error here.
            try
            {
                // Note that the strategy here is to return true when we want to 
                // evaluate the rule and false when we want to exclude it as a condition.
                excluded = (OtherRule == null) 
                    ? ExcludedIncludedRules.Excluded 
                    : (operand.ContainsKey(OtherRule.RuleId))
                        ? operand[OtherRule.RuleId]
                        : ExcludedIncludedRules.Excluded;
            }
            catch ( KeyNotFoundException ex )
            {
                // A KeyNotFoundException is turned into an InvalidOperationException that carries
                // the criteria text, to show which job hit an out-of-order evaluation.
                System.Diagnostics.Debug.WriteLine(ex);
                throw new InvalidOperationException(
                    "RuleConditionOtherRule expects the other rule to be evaluated first to " +
                    "determine whether this condition is met.  The criteria being evaluated:\r\n" + 
                    criteria.ToString());
            }
            catch ( Exception ex )
            {
                throw ex;
            }

            // IsNot is applied by flipping the looked-up outcome here, before EvaluateInternal
            // compares the result.
            bool adjExcluded = (OperatorType == RuleOperatorType.Is) ? excluded : !excluded;

            return EvaluateInternal(adjExcluded);
        }   // Evaluate()

        /// <summary>
        /// Gets the earliest job processing stage by which the criterion has all of the 
        /// information it needs to be completely evaluated.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            // Only PJLMetadata is required, so this can be decided earlier than the page and unit
            // conditions.
            get { return PAJobProcessingStage.PJLMetadata; }
        }

        /// <summary>
        /// Validates the internal state and any data that is intended to be
        /// passed to InputParams to ensure it is valid.
        /// </summary>
        /// <returns>A result noting the first validation error encountered, or null if
        /// no validation error.</returns>
        public override ValidateResult Validate()
        {
            ValidateResult result = null;

            // OtherRule is checked first, so that the RuleId check on the next line never
            // dereferences null.
            result = ValidateNotNull(OtherRule);
            if (result == null)
                result = ValidateNotNull(OtherRule.RuleId, ValidationErrorType.RuleIdNotValid);

            // Base validation runs only when no error was found and the rule is accepted; the
            // acceptance check currently returns true for any rule.
            if (result == null && ValidateRuleComparisonsContainsRule(OtherRule))
                result = base.Validate();

            return result;
        }   // Validate()

        /// <summary>
        /// Gets or sets the rule against which this condition will return an outcome.
        /// </summary>
        public Rule OtherRule
        {
            get
            {
                return this._otherRule;
            }
            set
            {
                this._otherRule = value;
            }
        }
        #region Internal Criteria-Specific Data Storage.

        /// <summary>
        /// Checks whether the passed-in rule may be used by this condition.
        /// Only if it may will the rule continue with validation.
        /// </summary>
        /// <param name="aRule">The rule being checked.</param>
        /// <returns>True if the rule may be used.</returns>
        private bool ValidateRuleComparisonsContainsRule(Rule aRule)
        {
            // Every rule is accepted, so validation always continues to the base checks.
            return true;
        }   // ValidateRuleComparisonsContainsRule()

        /// <summary>
        /// Holds the rule to check against this condition.
        /// </summary>
        private Rule _otherRule = null;
        #endregion
    }
}
