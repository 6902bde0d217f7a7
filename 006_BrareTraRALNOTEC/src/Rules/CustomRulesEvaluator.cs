/*
 * Subclass of BaseEvaluator that hands the results and criteria to the base constructor, but all
 * three evaluation overrides return at once without doing anything.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    class CustomRulesEvaluator : BaseEvaluator
    {
        private List<Rule> CustomRules;

        public CustomRulesEvaluator(RuleResults results, RuleCriteria criteria) : base(results, criteria)
        {
        }

        public override void EvaluateCustomFields()
        {
            return;
        }

        public override void EvaluateCosting(RuleProcessingMode mode = RuleProcessingMode.Full)
        {
            return;
        }

        /// <summary>
        /// The mode argument is ignored, so full and dry-run calls behave the same here.
        /// </summary>
        public override void EvaluateAll(RuleProcessingMode mode = RuleProcessingMode.Full)
        {
            return;
        }
    }
}
