using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// The Stop Rule Processing rule action.
    /// </summary>
    public class RuleActionStopRuleProcessing : RuleActionImpl
    {
        /// <summary>
        /// Instantiate a new empty instance of the Stop Rule Processing rule action.
        /// </summary>
        public RuleActionStopRuleProcessing()
        {
        }

        /// <summary>
        /// Indicates whether this rule should require execution at each rule stage
        /// regardless of the presence of job events or of explicit stage requests
        /// on the rule.
        /// </summary>
        public override bool ExecuteAtEveryStage
        {
            // Runs at every stage so that processing is stopped at each stage it reaches, not just
            // at one.
            get { return true; }
        }

        /// <summary>
        /// Execute this rule, which halts (or completes) the execution of rules immediately.
        /// </summary>
        /// <param name="result">The result set to which this rule will post information for logging.</param>
        /// <param name="criteria">The criteria to which these rules are being applied.</param>
        /// <returns>Returns true if rule processing should continue, false if processing should stop.</returns>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // Returning false ends rule execution after this rule, so rules ordered after it do
            // not run at that stage.
            return false;
        }
    }
}
