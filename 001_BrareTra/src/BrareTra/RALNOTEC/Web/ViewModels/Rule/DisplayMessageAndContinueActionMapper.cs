/*
 * Binds the message mapping to RuleActionDisplayMessageAndContinue, so only alert text is added,
 * with no cancel reason. MapToModel only calls the base.
 */
using BrareTra.RALNOTEC.Jobs.ShipmentUpload;
using BrareTra.RALNOTEC.Rules;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class DisplayMessageAndContinueActionMapper : BaseRuleActionMessageMapper<RuleActionDisplayMessageAndContinue>
    {
        public override void MapToModel(RuleActionViewModel existingModel, RuleActionDisplayMessageAndContinue domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }
    }
}
