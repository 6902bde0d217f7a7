/*
 * Rule condition for user profiles that reports the enum's default as its earliest stage and
 * evaluates true for any criteria, so it never makes a rule fail.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionUserProfile : RuleConditionImplObject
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
            // by default return true - aka pass
            return true;
        }

        #endregion Methods
    }
}
