/*
 * Maps the set-price-profile rule action to and from the shared action view model through the
 * generic action mapper base.
 */
using System.Web;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.Rule.ActionViewModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class SetPriceProfileActionMapper : BaseRuleActionMapper<RuleActionSetPriceProfile>
    {
        /// <summary>
        /// The creator of the mapper assigns this paper size service, because no code in this class
        /// sets it.
        /// </summary>
        public IPaperSizeService PaperSizeService { get; set; }

        public override void MapToDomain(RuleActionSetPriceProfile existingDomain, RuleActionViewModel model)
        {
        }


        public override void MapToModel(RuleActionViewModel existingModel, RuleActionSetPriceProfile domainModel)
        {            

        }

    }
}
