using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionSetPriceProfile : RuleActionImpl
    {
        PriceProfile _priceProfile;

        /// <summary>
        /// Returns true so this action also runs at every stage.
        /// </summary>
        public override bool ExecuteAtEveryStage { get { return true; } }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            result.PriceProfile = PriceProfile;
            return true;
        }

        /// <summary>
        /// Profile picked by the rule; Validate does not check it, so it may be null.
        /// </summary>
        public PriceProfile PriceProfile { get { return _priceProfile; } set { _priceProfile = value; } }

        /// <summary>
        /// The id of the profile the rule sets, as stored with the action (the rule editors pick it).
        /// </summary>
        public int PriceProfileId { get { return (int)Parameter3; } set { Parameter3 = value; } }

        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
