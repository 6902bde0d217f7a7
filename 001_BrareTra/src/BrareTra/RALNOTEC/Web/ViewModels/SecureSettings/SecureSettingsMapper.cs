/*
 * Registers, in a static constructor, a two-way SafeMapper map between the settings domain model
 * and SecureSettingsViewModel.
 */
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureSettings
{
    public class SecureSettingsMapper : BaseModelMapper<SecureSettingsViewModel, Models.SecureSettings>
    {
        static SecureSettingsMapper()
        {
            SafeMapper.CreateMap<Models.SecureSettings, SecureSettingsViewModel>()
                .ReverseMap();
        }
    }
}
