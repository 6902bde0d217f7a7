/*
 * Converts between NCAActivity domain objects and NCAActivityViewModel. The static constructor
 * registers the two-way map once, before the first mapper is created, and each instance keeps the
 * device id it was built for.
 */
using AutoMapper;
using System.Web;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Common;
using System.Web.Mvc;
using BrareTra.RALNOTEC.CopyAuditModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class NCAActivityMapper : BaseModelMapper<NCAActivityViewModel, NCAActivity>
    {
        int deviceId;

        static NCAActivityMapper()
        {
            // RulesOwner is excluded from the domain-to-view-model map, so mapping leaves it
            // unset; ReverseMap adds the view-model-to-domain direction.
            BrareTra.RALNOTEC.Common.SafeMapper.CreateMap<NCAActivity, NCAActivityViewModel>().ForMember(tm => tm.RulesOwner, opt => opt.Ignore()).ReverseMap();
        }

        public NCAActivityMapper(int deviceId)
        {
            this.deviceId = deviceId;
        }

        public override void MapToDomain(NCAActivity existingDomain, NCAActivityViewModel model)
        {
        }

        public override void MapToModel(NCAActivityViewModel existingModel, NCAActivity domainModel)
        {
        }
    }
}
