using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Like the user condition, but compares UserAcct instead of Account, so the two can differ for
    /// the same job.
    /// </summary>
    public class RuleConditionUserProfile : RuleConditionImplObject
    {
        public RuleConditionUserProfile()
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
            return criteria.PrintJob != null && EvaluateString(criteria.PrintJob.User.UserAcct);
        }
    }

}
