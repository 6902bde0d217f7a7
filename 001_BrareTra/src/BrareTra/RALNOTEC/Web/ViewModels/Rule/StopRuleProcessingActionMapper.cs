/*
 * Maps the stop-rule-processing rule action into the shared action view model, and this class
 * overrides only the model direction.
 */
using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.Rule.ActionViewModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class StopRuleProcessingActionMapper : BaseRuleActionMapper<RuleActionStopRuleProcessing>
    {
        public override void MapToModel(RuleActionViewModel existingModel, RuleActionStopRuleProcessing domainModel)
        {
        }
    }
}
