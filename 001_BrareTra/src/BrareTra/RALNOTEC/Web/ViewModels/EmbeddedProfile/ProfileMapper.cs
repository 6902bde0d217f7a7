using AutoMapper;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Web.ViewModels.Embedded;
using System.Linq;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedProfile
{
    public class ProfileMapper : BaseAbstractDomainModelMapper<EditViewModel, BrareTra.RALNOTEC.Embedded.EmbeddedProfile>
    {
        private IGroupService _groupService;
        private IPaperSizeService _paperSizeService;

        public ProfileMapper(
            IGroupService groupService,
            IPaperSizeService paperSizeService
            )
        {
            _groupService = groupService;
            _paperSizeService = paperSizeService;
        }


        /// <summary>
        /// Maps are registered once per type in the static constructor, so every instance shares
        /// them.
        /// </summary>
        static ProfileMapper()
        {
            // Profile to model copies matching members only; configuration fields are filled by
            // the separate map below.
            SafeMapper.CreateMap<BrareTra.RALNOTEC.Embedded.EmbeddedProfile, EditViewModel>();

            //Because these configuration items are exploded onto the model, handle them like this
            SafeMapper.CreateMap<EmbeddedConfiguration, EditViewModel>()
#if EMBEDDED_PROFILE_RULES
                .ForMember(x => x.Activities, opt => opt.ResolveUsing(y => y.Activities.Any(a => a == CopierAuthOption.Automatically)))
                .ForMember(x => x.Restrictions, opt => opt.ResolveUsing(y => y.Restrictions))
                .ForMember(x => x.LimitSettings, opt => opt.ResolveUsing(y => y.LimitSettings))
#endif
                ;

            SafeMapper.CreateMap<EditViewModel, BrareTra.RALNOTEC.Embedded.EmbeddedProfile>();

            // Reverse of the read map: true becomes Automatically and false Manually, so any other
            // stored option is lost after one round trip.
            SafeMapper.CreateMap<EditViewModel, EmbeddedConfiguration>()
#if EMBEDDED_PROFILE_RULES
                .ForMember(x => x.Activities, opt => opt.ResolveUsing(y => y.Activities ? CopierAuthOption.Automatically : CopierAuthOption.Manually))
                .ForMember(x => x.Restrictions, opt => opt.ResolveUsing(y => y.Restrictions))
                .ForMember(x => x.LimitSettings, opt => opt.ResolveUsing(y => y.LimitSettings))
#endif
                ;
        }

        /// <summary>
        /// Copies onto the tracked entity instead of creating a new one, so the existing instance
        /// keeps its identity.
        /// </summary>
        public override void MapToDomain(BrareTra.RALNOTEC.Embedded.EmbeddedProfile existingDomain, EditViewModel model)
        {
            SafeMapper.Map(model, existingDomain);
        }


        /// <summary>
        /// Fills the supplied model in place; members the map does not touch keep their current
        /// values.
        /// </summary>
        public override void MapToModel(EditViewModel existingModel, BrareTra.RALNOTEC.Embedded.EmbeddedProfile domainModel)
        {
            SafeMapper.Map(domainModel, existingModel);
        }


    }
}
