/*
 * Maps the page-count condition between view model and domain object in both directions, calling
 * the base mapper first for the shared fields.
 */
using BrareTra.RALNOTEC.Globalization;
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class MonoPagesConditionMapper : CustomRuleConditionMapper<RuleConditionMonoPages>
    {
        public override void MapToDomain(RuleConditionMonoPages existingDomain, RuleConditionViewModel model)
        {
            base.MapToDomain(existingDomain, model);
            // A page count left empty in the view model is stored as 0 instead of null.
            existingDomain.NumberOfPages = model.NumberOfPages.GetValueOrDefault();
        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionMonoPages domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            existingModel.NumberOfPages = domainModel.NumberOfPages;
        }
    }
}
