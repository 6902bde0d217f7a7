/*
 * Pairs the base-cost rule condition with the shared condition view model through the two override
 * points of the generic condition mapper base.
 */
using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.Rule.ConditionViewModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class BaseCostConditionMapper : CustomRuleConditionMapper<RuleConditionBaseCost>
    {

        /// <summary>
        /// The body is empty, so the domain object keeps its values.
        /// </summary>
        public override void MapToDomain(RuleConditionBaseCost existingDomain, RuleConditionViewModel model)
        {

        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionBaseCost domainModel)
        {
        }
    }
}
