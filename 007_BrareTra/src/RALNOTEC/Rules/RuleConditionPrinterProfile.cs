/*
 * A rule condition over an object value whose Evaluate override returns true for every criteria,
 * null included.
 */
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Rules {
    public class RuleConditionPrinterProfile : RuleConditionImplObject {
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleConditionPrinterProfile() { }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool Evaluate(RuleCriteria criteria) {
            return true;
        }
    }
}
