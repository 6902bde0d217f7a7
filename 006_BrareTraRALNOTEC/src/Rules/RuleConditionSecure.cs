/*
 * Rule condition that matches on the secure flag of a job's document. It offers only the Is and
 * IsNot operators.
 */
using System.Collections.Generic;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionSecure : RuleConditionImpl
    {
        #region Fields
        /// <summary>
        /// This static list is shared by all instances and returned through ValidOperators, so it
        /// limits which operators a condition of this type offers.
        /// </summary>
        private static List<RuleOperatorType> m_ValidOperators = new List<RuleOperatorType>()
        {
            RuleOperatorType.Is,
            RuleOperatorType.IsNot,
        };
        #endregion Fields

        #region Constructors
        #endregion Constructors

        #region Methods
        internal override bool Evaluate(RuleCriteria criteria)
        {
            switch (this.Operator)
            {
                case RuleOperatorType.Is:
                    // Is returns the secure flag as it is, and IsNot inverts it.
                    return criteria.Job.Document.IsSecure;
                case RuleOperatorType.IsNot:
                    return !criteria.Job.Document.IsSecure;
            }
            // Operators outside the valid list fall through here and never match.
            return false;
        }
        #endregion Methods

        #region Properties
        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get { return m_ValidOperators; }
        }
        #endregion Properties
    }
}
