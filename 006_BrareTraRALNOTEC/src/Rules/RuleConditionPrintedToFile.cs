/*
 * Rule condition that matches on whether a job's document was printed to a file. It accepts only
 * the Is and IsNot operators.
 */
using System.Collections.Generic;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionPrintedToFile : RuleConditionImpl
    {
        #region Fields
        /// <summary>
        /// One static list is shared by every instance, and ValidOperators exposes it read-only.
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
                    // Is returns the document's print-to-file flag unchanged, and IsNot returns
                    // its negation.
                    return criteria.Job.Document.IsPrintToFile;
                case RuleOperatorType.IsNot:
                    return !criteria.Job.Document.IsPrintToFile;
            }
            // Any operator other than the two listed makes the condition fail instead of throwing.
            return false;
        }
        #endregion Methods

        #region Properties
        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get { return m_ValidOperators; }
        }

        public bool PrintedToFile { get; set; }
        #endregion Properties
    }
}
