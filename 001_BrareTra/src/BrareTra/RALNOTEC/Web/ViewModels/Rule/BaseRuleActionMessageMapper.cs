/*
 * Extends the base rule-action mapping with alert text for message actions. Both directions run
 * the base mapping first and then move AlertText. SanitizeHtmlStrict is applied only on the way
 * into the domain object, and MapToModel copies the text unchanged.
 */
using BrareTra.RALNOTEC.Jobs.ShipmentUpload;
using BrareTra.RALNOTEC.Rules;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public abstract class BaseRuleActionMessageMapper<TDomainModel> : BaseRuleActionMapper<TDomainModel>
        where TDomainModel : RuleActionImplMessage, new()
    {
        public override void MapToDomain(TDomainModel existingDomain, RuleActionViewModel model)
        {
            base.MapToDomain(existingDomain, model);

            existingDomain.AlertText = model.AlertText.SanitizeHtmlStrict();
        }

        public override void MapToModel(RuleActionViewModel existingModel, TDomainModel domainModel)
        {
            base.MapToModel(existingModel, domainModel);

            existingModel.AlertText = domainModel.AlertText;
        }
    }
}
