using BrareTra.RALNOTEC.Models;
using System.Web.Configuration;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Marker action whose Execute always succeeds; its effect comes from the action being present.
    /// </summary>
    public class RuleActionDoNotHold : RuleActionImpl
    {
        public RuleActionDoNotHold()
            : base()
        {
        }


        /// <summary>
        /// The last stage, so no earlier latest processing stage is set for this action.
        /// </summary>
        public override PAJobProcessingStage LatestRuleStage
        {
            get
            {
                return PAJobProcessingStage.JobSave;
            }
        }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            result.IgnoreSecureHold = true;
            return true;
        }
    }
}
