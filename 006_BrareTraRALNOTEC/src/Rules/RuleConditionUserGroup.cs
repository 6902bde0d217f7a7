/*
 * Rule condition that passes when the criteria's user belongs to a group whose name matches the
 * condition's Group name, using that Group's operator.
 */
using System;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionUserGroup : RuleConditionImplObject
    {
        #region Properties

        public override PAJobProcessingStage EarliestRuleStage
        {
            get { return default(PAJobProcessingStage); }
        }

        #endregion Properties

        #region Methods

        internal override bool Evaluate(RuleCriteria criteria)
        {
            var groupResults = false;
            // If no Group or group name is configured, or the criteria has no user, the result
            // stays false.
            if (Group != null && Group.Username != null)
            {
                // Any stops at the first matching group; a user with no memberships gives false.
                if (criteria.User != null)
                    return criteria.User.GroupMembership.Any(GroupMatches);
            }
            return groupResults;
        }

        private bool GroupMatches(Group g)
        {
            // Both names are lowercased before IsTextMatch compares them.
            return g.Username.ToLower().IsTextMatch(o => g.Username.ToLower(), Group.Operator(), Group.Username.ToLower(), Group.CaseSensitive);
        }

        #endregion Methods
    }
}
