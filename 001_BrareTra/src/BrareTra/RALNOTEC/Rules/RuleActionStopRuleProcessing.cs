using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionStopRuleProcessing : RuleActionImpl
    {
        /// <summary>
        /// Returns true so the stop also applies at every stage.
        /// </summary>
        public override bool ExecuteAtEveryStage { get { return true; } }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            result.StopProcessing = true;
            return true;
        }
    }
}
