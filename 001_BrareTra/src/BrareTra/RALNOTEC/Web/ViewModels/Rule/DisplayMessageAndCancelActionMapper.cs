/*
 * Binds the cancel-message mapping to RuleActionDisplayMessageAndCancel. Its MapToModel override
 * only calls the base, so alert and cancel-reason text map exactly as inherited.
 */
using BrareTra.RALNOTEC.Jobs.ShipmentUpload;
using BrareTra.RALNOTEC.Rules;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class DisplayMessageAndCancelActionMapper : BaseRuleActionCancelMessageMapper<RuleActionDisplayMessageAndCancel>
    {
        public override void MapToModel(RuleActionViewModel existingModel, RuleActionDisplayMessageAndCancel domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }
    }
}
