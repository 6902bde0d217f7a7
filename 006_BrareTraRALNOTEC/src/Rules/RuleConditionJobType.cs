using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition that is met when a job is/is not of a certain type [direct/webtransactions/mobile].
    /// </summary>
    public class RuleConditionJobType : RuleConditionImpl
    {
        /// <summary>
        /// The list of valid operators to use with this rule criteria type.
        /// </summary>
        private static List<RuleOperatorType> _validOps = new List<RuleOperatorType>()
                                                       {RuleOperatorType.Is, RuleOperatorType.IsNot};

        /// <summary>
        /// Creates a new instance of RuleConditionJobType.
        /// </summary>
        public RuleConditionJobType()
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
            // The stored value is normalized before every comparison.
            NormalizeValueToUseWithOperator();
            // JobType supports only Is and IsNot, since job types have no order.
            var operand = criteria.JobType;

            return EvaluateInternal(operand);
        }

        /// <summary>
        /// Gets a list of operators that are valid with this criteria type.
        /// </summary>
        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            // This static list is shared across instances and must not be modified.
            get { return _validOps; }
        }

        #region Internal Criteria-Specific Data Storage.
        /// <summary>
        /// Gets or sets the job type by which to evaluate this criterion,
        /// and against which to use the criterion's operator.
        /// </summary>
        public PAJobType JobType
        {
            get
            {
                // Values with no matching PAJobType member still cast, and simply fail to match
                // any real job type.
                return (PAJobType)OperatorValueDecimal;
            }
            set
            {
                // The value is stored as the enum's integer, so PAJobType numbering must stay
                // stable for saved conditions.
                OperatorValueDecimal = (int)value;
            }
        }
        #endregion
    }
}
