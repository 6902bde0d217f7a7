/*
 * Rule condition that checks whether a job's cost drivers mark it as duplex; the wanted value is
 * stored in Parameter3, and the IsNot operator inverts the match.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public partial class RuleConditionJobDuplexed : RuleConditionImpl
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
/// Any nonzero Parameter3 reads as true, and the setter writes only 1 or 0.
/// </summary>
public bool Duplexed { get { return Parameter3 != 0; } set { Parameter3 = value ? 1 : 0; } }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            bool matches = criteria.Job.CostDrivers.IsDuplex == Duplexed;
            return Operator == RuleOperatorType.IsNot ? !matches : matches;
        }

    }
}
