using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionSetTrackOption : RuleActionImpl
    {
        /// <summary>
        /// Puts the chosen TrackOption on the results; always returns true.
        /// </summary>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            result.TrackOption = TrackOption;
            return true;
        }


        public PATrackOption TrackOption { get { return (PATrackOption)Parameter3; } set { Parameter3 = (int)value; } }

        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
