using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionStopRuleProcessing : RuleActionImpl
    {
        /// <summary>
        /// Returns true so the stop also applies at every stage, though Execute itself changes
        /// nothing.
        /// </summary>
        public override bool ExecuteAtEveryStage { get { return true; } }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            //NOOP
            return true;
        }
    }
}
