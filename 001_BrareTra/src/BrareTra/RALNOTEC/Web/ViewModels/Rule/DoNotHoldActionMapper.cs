/*
 * Binds the plain base rule-action mapping to RuleActionDoNotHold. It adds no fields, and
 * MapToModel only defers to the base.
 */
using BrareTra.RALNOTEC.Jobs.ShipmentUpload;
using BrareTra.RALNOTEC.Rules;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class DoNotHoldActionMapper: BaseRuleActionMapper<RuleActionDoNotHold>
    {
        public override void MapToModel(RuleActionViewModel existingModel, RuleActionDoNotHold domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }
    }
}
