using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// This provides the UI an action to tick - "Do not hold this job". 
    /// </summary>
    public class RuleActionDoNotHold : RuleActionImpl
    {

        /// <summary>
        /// What stage this should be executed at if matched.
        /// </summary>
        /// <returns></returns>
        public override PAJobProcessingStage LatestRuleStage { get; } = PAJobProcessingStage.Held;

        /// <summary>
        /// The rule matches, so don't hold it
        /// </summary>
        /// <param name="result"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // The action makes no change to the result itself; true marks it as changed so it is
            // saved.
            return true;
        }

    }
}
