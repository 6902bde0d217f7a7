using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules.Includes;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition that is met when a job is/is not from a certain transaction type.
    /// </summary>
    public class RuleConditionJobFrom : RuleConditionImpl
    {
        /// <summary>
        /// The list of valid operators to use with this rule criteria type.
        /// </summary>
        private static List<RuleOperatorType> _validOps = new List<RuleOperatorType>()
                                                                {RuleOperatorType.Is, RuleOperatorType.IsNot};

        /// <summary>
        /// Creates a new instance of RuleConditionJobFrom.
        /// </summary>
        public RuleConditionJobFrom() : base() 
        {
        }

        /// <summary>
        /// Evaluates whether this rule criterion is met by the passed-in criteria.
        /// </summary>
        /// <param name="criteria">The criteria by which to resolve this criterion.</param>
        /// <returns>True if this rule criterion is met by the criteria.</returns>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // The stored value is normalized before it is compared, and this runs on every
            // evaluation.
            NormalizeValueToUseWithOperator();
            // JobTransactionFrom is compared only with Is or IsNot, because transaction sources
            // have no meaningful order.
            var operand = criteria.JobTransactionFrom;

            return EvaluateInternal(operand);
        }

        /// <summary>
        /// Gets a list of operators that are valid with this criteria type.
        /// </summary>
        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            // The static list is shared by all instances and must stay unchanged.
            get { return _validOps; }
        }

        #region Internal Criteria-Specific Data Storage.
        /// <summary>
        /// Gets or sets the transaction type by which to evaluate this criterion,
        /// and against which to use the criterion's operator.
        /// </summary>
        public PATransactionFrom TransactionFrom
        {
            get
            {
                // The enum travels through the decimal slot, so a stored number with no matching
                // PATransactionFrom member still casts without error.
                return (PATransactionFrom)OperatorValueDecimal;
            }
            set
            {
                // The enum is stored by its integer value; renumbering PATransactionFrom members
                // would change what saved conditions mean.
                OperatorValueDecimal = (int)value;
            }
        }
        #endregion
    }
}
