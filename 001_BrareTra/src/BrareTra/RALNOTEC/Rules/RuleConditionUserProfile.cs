using System.ComponentModel.DataAnnotations.Schema;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public partial class RuleConditionUserProfile : RuleConditionImplObject
    {
        public override PAJobProcessingStage EarliestRuleStage
        {
            get { return default(PAJobProcessingStage); }
        }

        /// <summary>
        /// Whether the job's user has (or has not) the chosen user profile.
        /// </summary>
        internal override bool Evaluate(RuleCriteria criteria)
        {
var user = criteria.Job.User;
            bool matches = user != null && user.UserProfileId == MatchToObjectId;
            return Operator == RuleOperatorType.IsNot ? !matches : matches;
        }
    }
}
