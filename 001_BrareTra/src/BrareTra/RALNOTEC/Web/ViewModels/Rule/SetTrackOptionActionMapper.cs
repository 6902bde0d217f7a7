/*
 * Maps the set-track-option rule action to and from the shared action view model through the two
 * overrides of the generic action mapper base.
 */
using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.Rule.ActionViewModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class SetTrackOptionActionMapper : BaseRuleActionMapper<RuleActionSetTrackOption>
    {

        /// <summary>
        /// The body is empty, so the domain action keeps its values.
        /// </summary>
        public override void MapToDomain(RuleActionSetTrackOption existingDomain, RuleActionViewModel model)
        {                                 
        }


        public override void MapToModel(RuleActionViewModel existingModel, RuleActionSetTrackOption domainModel)
        {                       
        }
    }
}
