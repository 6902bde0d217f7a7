using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    /// <summary>
    /// A specific mapper to map between <see cref="RuleConditionViewModel"/> and <see cref="RuleConditionTotalUnits"/>
    /// </summary>
    public class TotalUnitsConditionMapper : CustomRuleConditionMapper<RuleConditionTotalUnits>
    {
        /// <summary>
        /// Model to Domain Model
        /// </summary>
        /// <param name="existingDomain">Existing Domain Model</param>
        /// <param name="model">New Input Model</param>
        public override void MapToDomain(RuleConditionTotalUnits existingDomain, RuleConditionViewModel model)
        {
            // The lower unit threshold is always overwritten from the form.
            existingDomain.ThresholdTotalUnits = model.ThresholdTotalUnits1;
            // An empty upper field leaves the stored maximum as it was, so editing cannot remove a
            // maximum once set.
            if (model.ThresholdTotalUnits2.HasValue)
                existingDomain.MaxThresholdTotalUnits = model.ThresholdTotalUnits2;
        }

        /// <summary>
        /// Domain Model to Model
        /// </summary>
        /// <param name="existingModel">The view model</param>
        /// <param name="domainModel">The domain object</param>
        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionTotalUnits domainModel)
        {
            // The cast to decimal expects a stored lower threshold. A null value fails here.
            existingModel.ThresholdTotalUnits1 = (decimal) domainModel.ThresholdTotalUnits;
            // Without a stored maximum, the second field keeps its current view model value.
            if (domainModel.MaxThresholdTotalUnits != null)
                existingModel.ThresholdTotalUnits2 = (decimal) domainModel.MaxThresholdTotalUnits;
        }
    }
}
