using System.Collections.Generic;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition for checking if the job is Secure (Sent via direct secure) or not (Default)
    /// </summary>
    public partial class RuleConditionSecure : RuleConditionImpl
    {
        //Ignore numeric operations as there are no numbers involved
        private static readonly List<RuleOperatorType> _ValidOperators = new List<RuleOperatorType>()
        {
            RuleOperatorType.Is,
            RuleOperatorType.IsNot
        };

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Only the Is and IsNot operators are offered, so the flag is read directly or
            // inverted.
            if (Operator == RuleOperatorType.Is)
return criteria.SecuringJob;
            else if (Operator == RuleOperatorType.IsNot)
return !criteria.SecuringJob;

            return false;
        }

        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get { return _ValidOperators; }
        }
    }
}
