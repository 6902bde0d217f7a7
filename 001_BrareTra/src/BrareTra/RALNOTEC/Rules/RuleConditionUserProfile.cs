using System.ComponentModel.DataAnnotations.Schema;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionUserProfile : RuleConditionImplObject
    {
        public override PAJobProcessingStage EarliestRuleStage
        {
            get { return default(PAJobProcessingStage); }
        }

        /// <summary>
        /// Always true, so a user profile condition never blocks a rule, whatever the criteria
        /// hold.
        /// </summary>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            return true;
        }
    }
}
