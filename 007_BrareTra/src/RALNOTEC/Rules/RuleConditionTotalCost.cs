/*
 * A numeric rule condition over decimal cost values. Evaluate returns true for any criteria,
 * Validate returns null, and EarliestRuleStage is the enum default.
 */
using System.Runtime.CompilerServices;

using BrareTra.RALNOTEC.Rules;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules {
    public class RuleConditionTotalCost : RuleConditionImplNumeric<decimal> {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleConditionTotalCost() { }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool Evaluate(RuleCriteria criteria) {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ValidateResult Validate() {
            return null;
        }
        
        /// <summary>
        /// default(PAJobProcessingStage) is the enum value whose underlying number is zero.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage => default(PAJobProcessingStage);
    }
}
