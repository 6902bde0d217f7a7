/*
 * Maps the set-authentication-type rule action. The view model's AuthTypeOn is cast to
 * PAAuthenticationOption for the domain. On the way back, the enum value is copied along with its
 * localized description for display.
 */
using BrareTra.RALNOTEC.Jobs.ShipmentUpload;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class SetAuthTypeActionMapper : BaseRuleActionMapper<RuleActionSetAuthType>
    {
        public override void MapToDomain(RuleActionSetAuthType existingDomain, RuleActionViewModel model)
        {
            base.MapToDomain(existingDomain, model);

            // The cast does not check that the number matches a defined option.
            existingDomain.AuthTypeOn = (PAAuthenticationOption)model.AuthTypeOn;
        }

        public override void MapToModel(RuleActionViewModel existingModel, RuleActionSetAuthType domainModel)
        {
            base.MapToModel(existingModel, domainModel);

            existingModel.AuthTypeOn = domainModel.AuthTypeOn;
            existingModel.AuthTypeOnText = PAApp.EnumHelper.GetLocalizedEnumDescription(domainModel.AuthTypeOn);
        }
    }
}
