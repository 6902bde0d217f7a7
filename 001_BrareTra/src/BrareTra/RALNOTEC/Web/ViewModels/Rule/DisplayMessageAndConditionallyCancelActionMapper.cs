/*
 * Binds the cancel-message mapping to RuleActionDisplayMessageAndConditionallyCancel. MapToModel
 * only calls the base, so alert and cancel-reason text map as inherited.
 */
using BrareTra.RALNOTEC.Jobs.ShipmentUpload;
using BrareTra.RALNOTEC.Rules;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class DisplayMessageAndConditionallyCancelActionMapper : BaseRuleActionCancelMessageMapper<RuleActionDisplayMessageAndConditionallyCancel>
    {
        public override void MapToModel(RuleActionViewModel existingModel, RuleActionDisplayMessageAndConditionallyCancel domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }
    }
}
