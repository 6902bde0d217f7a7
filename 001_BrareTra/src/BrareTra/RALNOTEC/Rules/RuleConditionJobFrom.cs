/*
 * Rule condition that compares a job's transaction source with a PATransactionFrom value kept in
 * Parameter3; the IsNot operator inverts the result.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public partial class RuleConditionJobFrom: RuleConditionImpl
    {
        static List<RuleOperatorType> _validOperators = new List<RuleOperatorType>(2) { RuleOperatorType.Is, RuleOperatorType.IsNot };

        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get
            {
                return _validOperators;
            }
        }

/// <summary>
/// The enum is stored in Parameter3 as its integer value and read back through an int cast.
/// </summary>
public PATransactionFrom TransactionFrom { get { return (PATransactionFrom)(int)Parameter3; } set { Parameter3 = (int)value; } }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            bool matches = criteria.Job.TransactionFrom == TransactionFrom;
            // For example, IsNot with a matching source returns false, and any operator other than
            // IsNot returns the plain match.
            return Operator == RuleOperatorType.IsNot ? !matches : matches;
        }


    }
}
