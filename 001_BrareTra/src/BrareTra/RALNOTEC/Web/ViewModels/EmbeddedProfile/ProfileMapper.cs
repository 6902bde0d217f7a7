/*
 * Copies an embedded profile to and from its edit view model using maps registered with
 * SafeMapper. The two overrides copy onto the object the caller passes in rather than returning a
 * new one. Restriction and limit rows are converted item by item, with enum and boolean
 * translations each way. Further maps let an embedded configuration fill the same view model and
 * be filled from it.
 */
using AutoMapper;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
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
        /// Runs once, before the type is first used, so the maps are registered once no matter how
        /// many mappers are created.
        /// </summary>
        static ProfileMapper()
        {
            // Members not configured here are matched by name.
            SafeMapper.CreateMap<BrareTra.RALNOTEC.Embedded.EmbeddedProfile, EditViewModel>();

            // The rule rows: an activity's summary, a restriction's function and action as the row's
            // type and allow, a limit's type and value as the row's Type and Limit.
            SafeMapper.CreateMap<Activity, ActivityListItemViewModel>()
                .ForMember(x => x.HasLimits, opt => opt.ResolveUsing(y => y.Limits != null && y.Limits.Any()));
            // Allow is true only when Action is Allow, and any other action value reads as false.
            SafeMapper.CreateMap<Restriction, RestrictionViewModel>()
                .ForMember(x => x.RestrictionType, opt => opt.ResolveUsing(y => y.Function))
                .ForMember(x => x.Allow, opt => opt.ResolveUsing(y => y.Action == RestrictionActionType.Allow));
            // Allow true gives Allow and false gives Disallow, so only these two actions come back
            // from the form.
            SafeMapper.CreateMap<RestrictionViewModel, Restriction>()
                .ForMember(x => x.Function, opt => opt.ResolveUsing(y => y.RestrictionType))
                .ForMember(x => x.Action, opt => opt.ResolveUsing(y => y.Allow ? RestrictionActionType.Allow : RestrictionActionType.Disallow));
            // The enum is carried as its integer, so a limit type with underlying value 3 becomes
            // Type 3.
            SafeMapper.CreateMap<Limit, PrintingLimitsListItem>()
                .ForMember(x => x.Type, opt => opt.ResolveUsing(y => (int)y.LimitType))
                .ForMember(x => x.Limit, opt => opt.ResolveUsing(y => y.Value));
            // The integer is cast straight back to PALimitType, and a number with no named member
            // still casts without error.
            SafeMapper.CreateMap<PrintingLimitsListItem, Limit>()
                .ForMember(x => x.LimitType, opt => opt.ResolveUsing(y => (PALimitType)y.Type))
                .ForMember(x => x.Value, opt => opt.ResolveUsing(y => y.Limit));

            //Because these configuration items are exploded onto the model, handle them like this
            SafeMapper.CreateMap<EmbeddedConfiguration, EditViewModel>()
                .ForMember(x => x.Activities, opt => opt.ResolveUsing(y => y.Activities))
                .ForMember(x => x.Restrictions, opt => opt.ResolveUsing(y => y.Restrictions))
                .ForMember(x => x.LimitSettings, opt => opt.ResolveUsing(y => y.LimitSettings));

            // Same-named members are copied back onto the profile.
            SafeMapper.CreateMap<EditViewModel, BrareTra.RALNOTEC.Embedded.EmbeddedProfile>();

            // Reverse of the read map; the activity rows are a summary (no pricing, limits or paper
            // size), so the configuration keeps its own activities.
            SafeMapper.CreateMap<EditViewModel, EmbeddedConfiguration>()
                .ForMember(x => x.Activities, opt => opt.Ignore())
                .ForMember(x => x.Restrictions, opt => opt.ResolveUsing(y => y.Restrictions))
                .ForMember(x => x.LimitSettings, opt => opt.ResolveUsing(y => y.LimitSettings));
        }

        /// <summary>
        /// Writes the form values into the given profile in place instead of building a new one.
        /// </summary>
        public override void MapToDomain(BrareTra.RALNOTEC.Embedded.EmbeddedProfile existingDomain, EditViewModel model)
        {
            SafeMapper.Map(model, existingDomain);
        }


        /// <summary>
        /// Fills the given view model from the profile, in the opposite direction to MapToDomain.
        /// </summary>
        public override void MapToModel(EditViewModel existingModel, BrareTra.RALNOTEC.Embedded.EmbeddedProfile domainModel)
        {
            SafeMapper.Map(domainModel, existingModel);
        }


    }
}
