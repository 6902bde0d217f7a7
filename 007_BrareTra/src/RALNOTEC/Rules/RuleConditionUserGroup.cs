using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Matches when the job's user is a member of the named group, or under IsNot when it is not;
    /// user names are compared without regard to case.
    /// </summary>
    public class RuleConditionUserGroup : RuleConditionImplObject
    {
        public RuleConditionUserGroup()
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
            if (criteria.PrintJob == null) return false;

            // Fix for core user group - if 'Everyone' ie. '*', then return true for each user in the user tally
            if (UserGroup.UserGroupName == "*")
                return true;
            // Get all core usernames who are in a group matching this rule
            var usersGroup = RALNOTEC.Bus.GetUserGroups(UserGroup.UserGroupName);

            // Check if incomiing print job user matches
            return usersGroup.Any(a => string.Equals(a.User.CoreUserName, criteria.PrintJob.User.Account, System.StringComparison.OrdinalIgnoreCase))
                != (Operator == RuleOperatorType.IsNot);
        }
    }
}
