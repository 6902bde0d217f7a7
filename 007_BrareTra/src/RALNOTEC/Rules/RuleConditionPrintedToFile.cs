/*
 * A rule condition with Is and IsNot as its operators. Evaluate returns true for any criteria,
 * ValidOperators returns null, and the PrintedToFile getter returns true while its setter keeps
 * nothing.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules {
    public class RuleConditionPrintedToFile : RuleConditionImpl {
        /// <summary>
        /// Built once for the type and shared by every instance, this list holds the two operators
        /// Is and IsNot.
        /// </summary>
        private static List<RuleOperatorType> validOperators = new List<RuleOperatorType> { RuleOperatorType.Is, RuleOperatorType.IsNot };
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleConditionPrintedToFile() { }
        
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
        
        /// <summary>
        /// Assigning false has no effect: a later read still gives true.
        /// </summary>
        public bool PrintedToFile {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }
    }
}
