using System.Linq;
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
            // the rule stores the id of the profile it sets (PriceProfileId): the printer profile's price profile of that id
            result.PriceProfile = PriceProfile ?? new DataLayer.PrintProfileService(new DataLayer.UnitOfWorkFactory(), new DataLayer.RepositoryFactory())
                .GetAll(true).Select(p => p.BasicRules?.PriceProfile).FirstOrDefault(p => p != null && p.PriceProfileId == PriceProfileId);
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
