using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition that is met when a job is/is not duplexed.
    /// </summary>
    public class RuleConditionJobDuplexed : RuleConditionImpl
    {
        /// <summary>
        /// The list of valid operators to use with this rule criteria type.
        /// </summary>
        private static List<RuleOperatorType> _validOps = new List<RuleOperatorType>()
                                                             {
                                                                 RuleOperatorType.Is,
                                                                 RuleOperatorType.IsNot
                                                             };

        /// <summary>
        /// Creates a new instance of RuleConditionJobDuplexed.
        /// </summary>
        public RuleConditionJobDuplexed()
            : base()
        { 
        }

        /// <summary>
        /// Evaluates whether this rule criterion is met by the passed-in criteria.
        /// </summary>
        /// <param name="criteria">The criteria by which to resolve this criterion.</param>
        /// <returns>True if this rule criterion is met by the criteria.</returns>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // The stored value is normalized before every comparison so EvaluateInternal sees it
            // in the form the operator expects.
            NormalizeValueToUseWithOperator();

            // IsJobDuplexed is a bool, which is why only Is and IsNot are offered as operators.
            var operand = criteria.IsJobDuplexed;

            return EvaluateInternal(operand);
        }

        /// <summary>
        /// Gets a list of operators that are valid with this criteria type.
        /// </summary>
        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            // The same static list is returned to every instance, so it must never be changed at
            // runtime.
            get { return _validOps; }
        }

        #region Internal Criteria-Specific Data Storage.
        /// <summary>
        /// Gets or sets whether the job is duplexed.
        /// </summary>
        public bool Duplexed
        {
            get
            {
                // Only a stored 1 means duplexed; 0 or any other number reads back as not
                // duplexed.
                return OperatorValueDecimal == 1;
            }
            set
            {
                // The bool is encoded as 1 or 0 in OperatorValueDecimal, the single value slot the
                // base class persists and compares.
                OperatorValueDecimal = value ? 1 : 0;
            }
        }
        #endregion
    }
}
