using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    /// <summary>
    /// Mapper to map between <see cref="RuleConditionViewModel"/> and <see cref="RuleConditionTotalPages"/>
    /// </summary>
    public class TotalPagesConditionMapper : CustomRuleConditionMapper<RuleConditionTotalPages>
    {
        /// <summary>
        /// Model to Domain
        /// </summary>
        /// <param name="existingDomain">Existing Domain Model</param>
        /// <param name="model">New Input Model</param>
        public override void MapToDomain(RuleConditionTotalPages existingDomain, RuleConditionViewModel model)
        {
            // The lower page threshold is always overwritten from the form.
            existingDomain.ThresholdTotalPages = model.ThresholdTotalPages1;

            // An empty upper field keeps the previous maximum rather than clearing it, so a
            // maximum can only be replaced and never removed here.
            if (model.ThresholdTotalPages2.HasValue)
                existingDomain.MaxThresholdTotalPages = model.ThresholdTotalPages2;
        }

        /// <summary>
        /// Domain to Model Mapping
        /// </summary>
        /// <param name="existingModel">The view model</param>
        /// <param name="domainModel">The domain object</param>
        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionTotalPages domainModel)
        {
            // The cast to int expects a stored lower threshold. A null value fails here.
            existingModel.ThresholdTotalPages1 = (int) domainModel.ThresholdTotalPages;
            // With no stored maximum, the second field is left as the view model already had it.
            if (domainModel.MaxThresholdTotalPages != null)
                existingModel.ThresholdTotalPages2 = (int) domainModel.MaxThresholdTotalPages;
        }
    }
}
