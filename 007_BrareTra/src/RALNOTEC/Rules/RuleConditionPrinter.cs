/*
 * A rule condition over an object value whose only override, Evaluate, returns true for any
 * criteria, null included.
 */
using BrareTra.RALNOTEC.Models;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Rules {
    using Newtonsoft.Json;

    public class RuleConditionPrinter : RuleConditionImplObject {
                
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleConditionPrinter() { }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool Evaluate(RuleCriteria criteria) {
            return true;
        }
    }
}
