using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition that is met when a job is/is not being printed in color.
    /// </summary>
    public class RuleConditionDriverColorMode : RuleConditionImpl
    {
        /// <summary>
        /// The list of valid operators to use with this rule criteria type.
        /// </summary>
        private static List<RuleOperatorType> _validOps = new List<RuleOperatorType>()
                                                               {
                                                                   RuleOperatorType.Is, RuleOperatorType.IsNot
                                                               };

        /// <summary>
        /// Creates a new instance of RuleConditionDriverColorMode.
        /// </summary>
        public RuleConditionDriverColorMode()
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
            // The stored value is normalized before comparing, so it must run ahead of
            // EvaluateInternal on every evaluation, not once at construction.
            NormalizeValueToUseWithOperator();            

            // IsJobInColor is a bool, so only Is and IsNot make sense as operators.
            var operand = criteria.IsJobInColor;

            return EvaluateInternal(operand);
        }

        /// <summary>
        /// Gets a list of operators that are valid with this criteria type.
        /// </summary>
        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            // Ordering operators such as greater-than are excluded because a colour flag has no
            // order.
            get { return _validOps; }
        }

        #region Internal Criteria-Specific Data Storage.
        /// <summary>
        /// Gets or sets whether the criterion stating whether a job is printed in color.
        /// </summary>
        public bool InColorMode
        {
            get
            {
                // Any stored value other than exactly 1, including 0 or a leftover number, reads
                // back as not in colour.
                return OperatorValueDecimal == 1;
            }
            set
            {
                // The flag is kept in the shared decimal slot as 1 or 0 so the base class can
                // store and compare it like any other value.
                OperatorValueDecimal = value ? 1 : 0;
            }
        }
        #endregion
    }
}
