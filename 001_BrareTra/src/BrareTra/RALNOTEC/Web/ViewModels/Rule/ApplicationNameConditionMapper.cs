/*
 * Converts between the application-name rule condition and the shared condition view model, in
 * both directions, through the generic condition mapper base.
 */
using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.Rule.ConditionViewModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class ApplicationNameConditionMapper : CustomRuleConditionMapper<RuleConditionApplicationName>
    {
        /// <summary>
        /// The body is empty, so both arguments stay as they are.
        /// </summary>
        public override void MapToDomain(RuleConditionApplicationName existingDomain, RuleConditionViewModel model)
        {              
        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionApplicationName domainModel)
        {            
        }
    }
}
