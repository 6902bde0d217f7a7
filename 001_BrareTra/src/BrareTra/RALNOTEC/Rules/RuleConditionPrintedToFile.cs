using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionPrintedToFile : RuleConditionImpl
    {
        /// <summary>
        /// Printing to file is a yes-or-no fact, so only Is and IsNot apply. All instances share
        /// this list.
        /// </summary>
        static List<NorlaRiaOperatorType> _validOperators = new List<NorlaRiaOperatorType>(2) { NorlaRiaOperatorType.Is, NorlaRiaOperatorType.IsNot };

        public override IReadOnlyList<NorlaRiaOperatorType> ValidOperators
        {
            get
            {
                return _validOperators;
            }
        }

        public bool PrintedToFile { get; set; }
    }
}
