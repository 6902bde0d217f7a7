/*
 * A rule condition with Is and IsNot as its operators. Evaluate returns true for any criteria, and
 * ValidOperators returns null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Newtonsoft.Json;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules {
    public class RuleConditionSecure : RuleConditionImpl {
        
        /// <summary>
        /// This static list is shared by all instances and created once with Is and IsNot.
        /// </summary>
        private static List<RuleOperatorType> validOperators = new List<RuleOperatorType> { RuleOperatorType.Is, RuleOperatorType.IsNot };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleConditionSecure() { }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool Evaluate(RuleCriteria criteria) {
            return true;
        }
        
        public override IReadOnlyList<RuleOperatorType> ValidOperators {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }
        }
    }
}
