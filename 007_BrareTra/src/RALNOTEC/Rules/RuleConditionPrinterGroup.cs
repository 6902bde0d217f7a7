/*
 * A rule condition over an object value: Evaluate returns true for any criteria, and so does the
 * private group check.
 */
using System.Runtime.CompilerServices;

using BrareTra.RALNOTEC.Rules;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules {
    public class RuleConditionPrinterGroup : RuleConditionImplObject {
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleConditionPrinterGroup() { }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool Evaluate(RuleCriteria criteria) {
            return true;
        }

        /// <summary>
        /// Returns true for any group, null included, since the parameter is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsInGroup(Group group) {
            return true;
        }
    }
}
