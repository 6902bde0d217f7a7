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
        private static readonly List<NorlaRiaOperatorType> _ValidOperators = new List<NorlaRiaOperatorType>()
        {
            NorlaRiaOperatorType.Is,
            NorlaRiaOperatorType.IsNot
        };

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Only the Is and IsNot operators are offered, so the flag is read directly or
            // inverted.
            if (Operator == NorlaRiaOperatorType.Is)
return criteria.SecuringJob;
            else if (Operator == NorlaRiaOperatorType.IsNot)
return !criteria.SecuringJob;

            return false;
        }

        public override IReadOnlyList<NorlaRiaOperatorType> ValidOperators
        {
            get { return _ValidOperators; }
        }
    }
}
