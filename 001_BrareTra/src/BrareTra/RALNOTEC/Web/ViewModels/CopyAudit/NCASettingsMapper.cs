/*
 * Maps the settings part of an NCAActivity to and from NCASettingsViewModel, and registers the
 * two-way map once when the class is first used.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.CopyAuditModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class NCASettingsMapper : BaseModelMapper<NCASettingsViewModel, NCAActivity>
    {
        static NCASettingsMapper()
        {
            SafeMapper.CreateMap<NCAActivity, NCASettingsViewModel>().ReverseMap();
        }

        public NCASettingsMapper()
        {
        }
    }
}
