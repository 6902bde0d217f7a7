/*
 * A rule condition that holds a reference to another Rule. Evaluate and the private IsMatchingRule
 * return true for any input, Validate returns null, and EarliestRuleStage is the enum default.
 */
using BrareTra.RALNOTEC.Models;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.Rules {
    public class RuleConditionOtherRule : RuleConditionImplObject {

        private Rule otherRule;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleConditionOtherRule() { }
        
        /// <summary>
        /// default(PAJobProcessingStage) is the enum value whose underlying number is zero.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage => default(PAJobProcessingStage);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ValidateResult Validate() {
            return null;
        }
        
        /// <summary>
        /// The getter returns null whatever was assigned, because the setter stores nothing.
        /// </summary>
        public Rule OtherRule {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool Evaluate(RuleCriteria criteria) {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsMatchingRule(Rule r) {
            return true;
        }
    }
}
