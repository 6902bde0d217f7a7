/*
 * Matches the job's user against the selected user ids by deferring to the criteria, with
 * JobWithUserInfo as its earliest stage.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking the print-job user
    /// </summary>
    public partial class RuleConditionUser : RuleConditionImplObject 
    {
        public override PAJobProcessingStage EarliestRuleStage 
        {
            get { return PAJobProcessingStage.JobWithUserInfo; }
        }

        /// <summary>
        /// Every operator other than Is is passed as false, so IsNot and anything else are treated
        /// alike.
        /// </summary>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            //Check this users id
            return criteria.CheckUserValid(ValidValuesInt, Operator == RuleOperatorType.Is);
        }

        public RuleConditionUser()
            : base()
        {
            ValidObjectType = ValidObjectTypes.User;
        }
    }
}
