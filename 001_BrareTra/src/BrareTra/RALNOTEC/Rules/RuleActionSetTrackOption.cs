using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionSetTrackOption : RuleActionImpl
    {
        /// <summary>
        /// Always returns true without touching results; the chosen value lives only in
        /// TrackOption.
        /// </summary>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            //NOOP
            return true;
        }


        public PATrackOption TrackOption { get; set; }

        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
