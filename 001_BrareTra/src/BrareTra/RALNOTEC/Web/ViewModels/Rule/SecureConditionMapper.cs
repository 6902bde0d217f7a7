/*
 * Copies the secure flag from the domain condition to the view model only; mapping back to the
 * domain uses the inherited base behaviour as it is.
 */
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class SecureConditionMapper : CustomRuleConditionMapper<RuleConditionSecure>
    {
        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionSecure domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            existingModel.Secure = domainModel.Secure;
        }
    }
}
