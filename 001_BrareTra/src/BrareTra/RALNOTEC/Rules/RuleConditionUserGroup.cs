/*
 * Checks the job user's group memberships against the selected group ids; Is needs one matching
 * group, IsNot needs none, and the earliest stage is JobWithUserInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking the User's Group
    /// </summary>
    public partial class RuleConditionUserGroup : RuleConditionImplObject 
    {
        public override PAJobProcessingStage EarliestRuleStage 
        {
            get { return PAJobProcessingStage.JobWithUserInfo; }
        }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // An empty selection passes every job.
            if (ValidValues.Count == 0)
                return true;

            //Get groups this user is a member of
            List<Group> groups = criteria.UserGroups ?? new List<Group>();
            // A null group list counts as empty, so Is fails and IsNot passes; there is no check
            // on a zero id here.
            if (Operator == RuleOperatorType.Is)
                return groups.Any(a => CheckValid(a));
            else if (Operator == RuleOperatorType.IsNot)
                return groups.All(a => !CheckValid(a));

            return false;
        }

        private bool CheckValid(Group group)
        {
            return ValidValuesInt.Contains(group.GroupId);
        }

        public RuleConditionUserGroup()
            : base()
        {
        }
    }
}
