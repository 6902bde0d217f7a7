/*
 * Rule condition that compares a job's PAJobType with the type stored in Parameter3; the only
 * valid operators are Is and IsNot.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionJobType : RuleConditionImpl
    {
        /// <summary>
        /// Every instance of this condition shares this one static list.
        /// </summary>
        static List<RuleOperatorType> _validOperators = new List<RuleOperatorType>(2) { RuleOperatorType.Is, RuleOperatorType.IsNot };

        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get
            {
                return _validOperators;
            }
        }

public PAJobType JobType { get { return (PAJobType)(int)Parameter3; } set { Parameter3 = (int)value; } }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            bool matches = criteria.Job.JobType == JobType;
            // Any operator other than IsNot returns the plain comparison.
            return Operator == RuleOperatorType.IsNot ? !matches : matches;
        }

    }
}
