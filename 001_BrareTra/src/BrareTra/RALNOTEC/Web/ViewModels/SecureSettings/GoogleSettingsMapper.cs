/*
 * Pairs SecureSettingsViewModel with GoogleSettings as a BaseModelMapper subclass. Neither
 * override reads or writes any property of its arguments.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureSettings
{
    public class GoogleSettingsMapper : BaseModelMapper<SecureSettingsViewModel, GoogleSettings>
    {
        public override void MapToModel(SecureSettingsViewModel existingModel, GoogleSettings domainModel)
        {
        }

        public override void MapToDomain(GoogleSettings existingDomain, SecureSettingsViewModel model)
        {
        }
    }
}
