/*
 * Maps a units condition's two values, Value and AltValue, between view model and domain object,
 * calling the base mapper first in each direction.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class MonoUnitsConditionMapper : CustomRuleConditionMapper<RuleConditionMonoUnits>
    {
        public override void MapToDomain(RuleConditionMonoUnits existingDomain, RuleConditionViewModel model)
        {
            base.MapToDomain(existingDomain, model);

            // Either value left empty in the view model is stored as 0, so an unset value looks
            // the same as an explicit zero on the domain side.
            existingDomain.Value = model.Value.GetValueOrDefault();
            existingDomain.AltValue = model.AltValue.GetValueOrDefault();
        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionMonoUnits domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            existingModel.Value = domainModel.Value;
            existingModel.AltValue = domainModel.AltValue;
        }
    }
}
