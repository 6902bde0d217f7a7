using System.Collections.Generic;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Matches on the document's secure flag. Only Is and IsNot apply.
    /// </summary>
    public class RuleConditionSecure : RuleConditionImpl
    {
        #region Fields
        /// <summary>
        /// This list is static and shared across instances, so it must be treated as read-only.
        /// </summary>
        private static List<NorlaRiaOperatorType> m_ValidOperators = new List<NorlaRiaOperatorType>()
        {
            NorlaRiaOperatorType.Is,
            NorlaRiaOperatorType.IsNot,
        };
        #endregion Fields

        #region Constructors
        #endregion Constructors

        #region Methods
        internal override bool Evaluate(RuleCriteria criteria)
        {
            switch (this.Operator)
            {
                case NorlaRiaOperatorType.Is:
                    return criteria.Job.Document.IsSecure;
                case NorlaRiaOperatorType.IsNot:
                    return !criteria.Job.Document.IsSecure;
            }
            // Reached only for operators outside ValidOperators, which never match.
            return false;
        }
        #endregion Methods

        #region Properties
        public override IReadOnlyList<NorlaRiaOperatorType> ValidOperators
        {
            get { return m_ValidOperators; }
        }
        #endregion Properties
    }
}
