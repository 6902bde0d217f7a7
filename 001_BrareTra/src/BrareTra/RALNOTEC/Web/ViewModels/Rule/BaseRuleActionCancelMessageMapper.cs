/*
 * Adds the cancel-reason text on top of the message mapping. Each direction runs the base mapping
 * first and then copies CancelReasonText. The text passes through SanitizeHtmlStrict only when it
 * goes from the view model into the domain object.
 */
using BrareTra.RALNOTEC.Jobs.ShipmentUpload;
using BrareTra.RALNOTEC.Rules;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public abstract class BaseRuleActionCancelMessageMapper<TDomainModel> : BaseRuleActionMessageMapper<TDomainModel>
        where TDomainModel : RuleActionImplCancelMessage, new()
    {
        public override void MapToDomain(TDomainModel existingDomain, RuleActionViewModel model)
        {
            base.MapToDomain(existingDomain, model);

            existingDomain.CancelReasonText = model.CancelReasonText.SanitizeHtmlStrict();
        }

        public override void MapToModel(RuleActionViewModel existingModel, TDomainModel domainModel)
        {
            base.MapToModel(existingModel, domainModel);

            existingModel.CancelReasonText = domainModel.CancelReasonText;
        }
    }
}
