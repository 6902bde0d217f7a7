using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    /// <summary>
    /// A specific mapper to map between <see cref="RuleConditionViewModel"/> and <see cref="RuleConditionTotalCost"/>
    /// </summary>
    public class TotalCostConditionMapper : CustomRuleConditionMapper<RuleConditionTotalCost>
    {
        /// <summary>
        /// Model to Domain Model
        /// </summary>
        /// <param name="existingDomain">Existing Domain Model</param>
        /// <param name="model">New Input Model</param>
        public override void MapToDomain(RuleConditionTotalCost existingDomain, RuleConditionViewModel model)
        {
            // The lower threshold is always copied, even when the form left it empty.
            existingDomain.ThresholdTotalCost = model.ThresholdTotalCost1;
            // An empty upper bound leaves the stored maximum unchanged, so editing a form cannot
            // clear a maximum that was set before.
            if (model.ThresholdTotalCost2.HasValue)
                existingDomain.MaxThresholdTotalCost = model.ThresholdTotalCost2;
        }

        /// <summary>
        /// Domain Model to Model
        /// </summary>
        /// <param name="existingModel">The view model</param>
        /// <param name="domainModel">The domain object</param>
        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionTotalCost domainModel)
        {
            // The cast assumes a stored lower threshold. It fails if that value is null.
            existingModel.ThresholdTotalCost1 = (decimal) domainModel.ThresholdTotalCost;
            // When there is no stored maximum, the second field keeps whatever the view model
            // already held.
            if (domainModel.MaxThresholdTotalCost != null)
                existingModel.ThresholdTotalCost2 = (decimal) domainModel.MaxThresholdTotalCost;
        }
    }
}
