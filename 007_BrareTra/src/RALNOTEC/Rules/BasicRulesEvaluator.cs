/*
 * Rule evaluator for lists of BasicRules, working on the results and criteria held by the base
 * class. The public entry points and most private helpers take a RuleProcessingMode. The tracking
 * helper takes a limitsOnly flag instead. The helpers split rules into ordinary, limit,
 * group-limit and tracking kinds.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Rules
{
    internal class BasicRulesEvaluator : BaseEvaluator
    {
        private Limit mLimitHit;

        public BasicRulesEvaluator(RuleResults results, RuleCriteria criteria) : base(results, criteria)
        {
        }

        /// <summary>
        /// The getter returns null and the setter discards the value it is given.
        /// </summary>
        public Limit LimitHit
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override void EvaluateCustomFields()
        {
        }

        public override void EvaluateCosting(RuleProcessingMode mode = RuleProcessingMode.Full)
        {
        }

        /// <summary>
        /// This override declares no default. Calls made through a BaseEvaluator reference get Full
        /// from the base declaration, while direct calls on this class must pass a mode.
        /// </summary>
        public override void EvaluateAll(RuleProcessingMode mode)
        {
        }

        private void ApplyRules(List<BasicRules> rules, RuleProcessingMode mode)
        {
        }

        private void ApplyLimitRules(List<BasicRules> rules, RuleProcessingMode mode)
        {
        }

        private void ApplyGroupLimitRules(List<BasicRules> rules, RuleProcessingMode mode)
        {
        }

        private List<BasicRules> GetCustomFieldRules(RuleProcessingMode mode)
        {
            return null;
        }

        private void ApplyTrackingRules(List<BasicRules> rules, bool limitsOnly = false)
        {
        }

        private void ReportRuleFatal(BasicRules rule)
        {
        }

        private void EvaluateLimitsAndRules(RuleProcessingMode mode)
        {
        }
    }
}
