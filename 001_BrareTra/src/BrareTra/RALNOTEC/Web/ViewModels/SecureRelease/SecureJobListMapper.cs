/*
 * Pairs secure queue jobs with their list-item view models, registering that mapping once in a
 * static constructor before first use.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureRelease
{
    public class SecureJobListMapper : BaseModelMapper<SecureJobListItemViewModel, SecureQueueJob>
    {
        static SecureJobListMapper()
        {
            SafeMapper.CreateMap<SecureQueueJob, SecureJobListItemViewModel>().ReverseMap();
        }
    }
}
