using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionJobType : RuleConditionImpl
    {
        /// <summary>
        /// A job type can only be equal or unequal, so just Is and IsNot apply. This static list is
        /// shared by all instances.
        /// </summary>
        static List<NorlaRiaOperatorType> _validOperators = new List<NorlaRiaOperatorType>(2) { NorlaRiaOperatorType.Is, NorlaRiaOperatorType.IsNot };

        public override IReadOnlyList<NorlaRiaOperatorType> ValidOperators
        {
            get
            {
                return _validOperators;
            }
        }

        public PAJobType JobType { get; set; }
    }
}
