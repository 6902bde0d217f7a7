using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Matches the job's user account by string comparison; it can run from Parsed, as soon as the
    /// logged user name is known.
    /// </summary>
    public class RuleConditionUser : RuleConditionImplObject
    {
        public RuleConditionUser()
        {
        }

        /// <summary>
        /// Gets rule stage in which this condition can first be reliably evaluated.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            get { return PAJobProcessingStage.Parsed; } // Wait for job to be parsed to get logged user name
        }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // A null job gives false, but a job whose User is null would still throw here.
            return criteria.PrintJob != null && EvaluateString(criteria.PrintJob.User.Account);
        }
    }

}
