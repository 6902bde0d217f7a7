/*
 * Copies a condition's job type between the view model and the domain condition in both
 * directions, after the base mapper has done its own copying for the shared fields.
 */
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class JobTypeConditionMapper : CustomRuleConditionMapper<RuleConditionJobType>
    {
        public override void MapToDomain(RuleConditionJobType existingDomain, RuleConditionViewModel model)
        {
            base.MapToDomain(existingDomain, model);
            existingDomain.JobType = model.JobType;
        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionJobType domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            existingModel.JobType = domainModel.JobType;
        }
    }
}
