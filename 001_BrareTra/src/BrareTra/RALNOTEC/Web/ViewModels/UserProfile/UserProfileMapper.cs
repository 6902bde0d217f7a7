/*
 * Converts user profiles to and from their edit form with AutoMapper. Profile-level fields pass
 * through MapToDomain and MapToModel, which build a fresh configuration on every call. Allowance
 * fields pass through MapModelToDomain and MapDomainToModel, which reinstall the static Mapper
 * configuration each time and then call the static Mapper.Map, so that shared configuration always
 * holds whichever allowance map ran last. LoadModelAllowance fills the form's allowance and picks
 * the most recently changed of the group, account and fresh default allowances as the default
 * policy shown. Media format lists are converted by hand in both directions, between
 * PAMediaTypeList and the form's media lists.
 */
using System;
using System.Linq;
using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using AutoMapper;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserProfile
{
    public class UserProfileMapper : BaseModelMapper<UserProfileViewModel, Models.UserProfile>
    {
        private static UserProfileMapper _mapper;
        /// <summary>
        /// Writes onto existingDomain in place rather than returning a new profile, so every member
        /// the map ignores keeps its stored value.
        /// </summary>
        public override void MapToDomain(Models.UserProfile existingDomain, UserProfileViewModel model)
        {
            // Every mapping method here sets up its own map right before calling Map.
            new MapperConfiguration(cfg => cfg.CreateMap<UserProfileViewModel, Models.UserProfile>()
                .ForMember(option => option.UserProfileId, option => option.Ignore())
                .ForMember(option => option.Account, option => option.Ignore())
                .ForMember(option => option.Allowance, option => option.Ignore())
                .ForMember(option => option.CostModifier, option => option.Ignore())
                .ForMember(option => option.BasicRules, option => option.Ignore())
                .ForMember(option => option.BWAllowanceDefault, option => option.MapFrom(m => m.AllowanceMono))
                .ForMember(option => option.ColorAllowanceDefault, option => option.MapFrom(m => m.AllowanceColour))
            // The key, account, allowance, cost modifier and rules are ignored so a form post cannot overwrite them.
            ).CreateMapper().Map(model, existingDomain);
        }
        /// <summary>
        /// Saves the allowance part of the form: the profile's existing Allowance is updated
        /// through MapModelToDomain, then the override flag is copied. Profile-level fields are
        /// left to MapToDomain.
        /// </summary>
        public void MapAllowanceToDomain(Models.UserProfile existingDomain, UserProfileViewModel model)
        {
            // existingDomain.Allowance must not be null: the Map result inside is discarded, so a
            // null destination stays null and the format-list assignment that follows throws.
            MapModelToDomain(model, existingDomain);
            existingDomain.OverridePolicy = model.PolicyOverride;
        }
        /// <summary>
        /// Fills an existing form from the profile, with the profile key arriving as OwnerId;
        /// CostModifier is ignored, so whatever the form already holds there stays.
        /// </summary>
        public override void MapToModel(UserProfileViewModel existingModel, Models.UserProfile domainModel)
        {
            new MapperConfiguration(cfg => cfg.CreateMap<Models.UserProfile, UserProfileViewModel>()
                .ForMember(option => option.OwnerId, option => option.MapFrom(p => p.UserProfileId))
                .ForMember(option => option.CostModifier, option => option.Ignore())
                .ForMember(option => option.AllowanceMono, option => option.MapFrom(p => p.BWAllowanceDefault))
                .ForMember(option => option.AllowanceColour, option => option.MapFrom(p => p.ColorAllowanceDefault))
            ).CreateMapper().Map(domainModel, existingModel);
        }
        /// <summary>
        /// Builds the form's allowance view: the profile's own allowance comes from
        /// MapDomainToModel, and the default policy comes from whichever of the group and account
        /// allowances was changed most recently, falling back to a freshly constructed allowance.
        /// </summary>
        private void LoadModelAllowance(UserProfileViewModel model, Models.UserProfile domainModel)
        {
            MapDomainToModel(domainModel, model);
            PAAllowance defaultPolicy = new PAAllowance(PAModelState.Retrieved);
            // With no account, the freshly constructed allowance is used unchanged as the default
            // policy.
            if (domainModel.Account != null)
            {
                PAAllowance accountAllowance = domainModel.Account.Allowance;
                PAAllowance groupAllowance = domainModel.Account.GroupAllowance;
                PAAllowance policyAllowance = defaultPolicy;

                // The group is picked only when its DateModifiedUTC is strictly later than the
                // account's (or there is no account) and later than the fresh default's. Example:
                // group changed on day 5 and account on day 3, so the group is picked here, and
                // the next test fails because 3 is not after 5.
                if (groupAllowance != null && (accountAllowance == null || groupAllowance.DateModifiedUTC.CompareTo(accountAllowance.DateModifiedUTC) == 1) && groupAllowance.DateModifiedUTC.CompareTo(policyAllowance.DateModifiedUTC) == 1)
                {
                    policyAllowance = groupAllowance;
                }
                // The account is picked when it is strictly later than the current pick, group or
                // default. On a tie between group and account the group test above fails, so the
                // account wins here if it is later than the default.
                if (accountAllowance != null && accountAllowance.DateModifiedUTC.CompareTo(policyAllowance.DateModifiedUTC) == 1)
                {
                    policyAllowance = accountAllowance;
                }

                // Values are copied into defaultPolicy instead of assigning the chosen object, so
                // the view model never holds the account's or group's own allowance (its format
                // lists are taken over as they are). The map is its own: the shared configuration
                // holds only the allowance-to-form map.
                new MapperConfiguration(cfg =>
                {
                    // The self-map copies the chosen allowance's same-named members into
                    // defaultPolicy.
                    cfg.CreateMap<PAAllowance, PAAllowance>();
                    cfg.CreateMap<PAMediaTypeList, PAMediaTypeList>().ConvertUsing(list => list);
                }).CreateMapper().Map(policyAllowance, defaultPolicy);
            }
            // MapDomainToModel ignores DefaultPolicy, so in this class the form's default policy
            // is set only here.
            model.UserAllowance.DefaultPolicy = defaultPolicy;
            model.PolicyOverride = domainModel.OverridePolicy;
        }
        /// <summary>
        /// Mapper.Initialize replaces the static AutoMapper configuration on each call, so
        /// Mapper.Map below uses this map and any static map set up before it is gone.
        /// </summary>
        private void MapModelToDomain(UserProfileViewModel a, Models.UserProfile b)
        {
            // Each listed member is ignored, so only the remaining same-named members of the
            // form's allowance reach the domain. Tracks, grants, costs, repeat settings,
            // FormatType and limits keep their stored values; the two format lists are set right
            // after the map.
            Mapper.Initialize(cfg => cfg.CreateMap<UserAllowanceViewModel, PAAllowance>()
                .ForMember(option => option.AllowanceType, option => option.Ignore())
                .ForMember(option => option.PrintTrack, option => option.Ignore())
                .ForMember(option => option.ScanTrack, option => option.Ignore())
                .ForMember(option => option.FaxTrack, option => option.Ignore())
                .ForMember(option => option.CopyTrack, option => option.Ignore())
                .ForMember(option => option.EmailTrack, option => option.Ignore())
                .ForMember(option => option.EmailAtt, option => option.Ignore())
                .ForMember(option => option.SendToTrack, option => option.Ignore())
                .ForMember(option => option.CommunicationTrack, option => option.Ignore())
                .ForMember(option => option.FaxIn, option => option.Ignore())
                .ForMember(option => option.EmailIn, option => option.Ignore())
                .ForMember(option => option.InternetFaxIn, option => option.Ignore())
                .ForMember(option => option.IsGrant, option => option.Ignore())
                .ForMember(option => option.PageTally, option => option.Ignore())
                .ForMember(option => option.FeatureSet, option => option.Ignore())
                .ForMember(option => option.FaxOutBW2Grant, option => option.Ignore())
                .ForMember(option => option.FaxOutColor2Grant, option => option.Ignore())
                .ForMember(option => option.FaxInGrant, option => option.Ignore())
                .ForMember(option => option.CostEntryType, option => option.Ignore())
                .ForMember(option => option.CostBWAmount, option => option.Ignore())
                .ForMember(option => option.CostColorAmount, option => option.Ignore())
                .ForMember(option => option.CostBWModifier, option => option.Ignore())
                .ForMember(option => option.CostColorModifier, option => option.Ignore())
                .ForMember(option => option.RepeatType, option => option.Ignore())
                .ForMember(option => option.RepeatEvery, option => option.Ignore())
                .ForMember(option => option.RepeatDay, option => option.Ignore())
                .ForMember(option => option.RepeatDate, option => option.Ignore())
                .ForMember(option => option.RepeatMonth, option => option.Ignore())
                .ForMember(option => option.FormatType, option => option.Ignore())
                .ForMember(option => option.FormatBW, option => option.Ignore())
                .ForMember(option => option.FormatColor, option => option.Ignore())
                .ForMember(option => option.AbsoluteLimit, option => option.Ignore())
                .ForMember(option => option.EmailLimit, option => option.Ignore())
                .ForMember(option => option.EmailLimitPerMessage, option => option.Ignore())
                .ForMember(option => option.FileFormatLimit, option => option.Ignore())
                .ForMember(option => option.FaxEmailOutLimit, option => option.Ignore())
                .ForMember(option => option.FaxEmailOutLimitPerMessage, option => option.Ignore())
                .ForMember(option => option.FaxEmailOutAddressLimit, option => option.Ignore())
                .ForMember(option => option.FaxOutBW2LimitBWTally, option => option.Ignore())
                .ForMember(option => option.FaxOutColor2LimitBWTally, option => option.Ignore())
                .ForMember(option => option.FaxOutColor2LimitColorTally, option => option.Ignore())
                .ForMember(option => option.FaxOutBW2Limit, option => option.Ignore())
                .ForMember(option => option.FaxOutColor2Limit, option => option.Ignore())
                .ForMember(option => option.FaxInLimit, option => option.Ignore())
            );
            Mapper.Map(a.UserAllowance, b.Allowance);
            // The stored format lists are replaced by lists rebuilt from the form's media lists;
            // MapDomainToModel makes the reverse conversion.
            b.Allowance.FormatBW = new PAMediaTypeList(a.UserAllowance.BWMediaList);
            b.Allowance.FormatColor = new PAMediaTypeList(a.UserAllowance.ColorMediaList);
        }
        /// <summary>
        /// Reads a.Allowance without a null check, so the profile must carry an allowance.
        /// </summary>
        private void MapDomainToModel(Models.UserProfile a, UserProfileViewModel b)
        {
            Mapper.Initialize(cfg => cfg
                .CreateMap<PAAllowance, UserAllowanceViewModel>()
                .ForMember(t => t.DefaultPolicy, t => t.Ignore())
                .ForMember(t => t.AllowanceType, t => t.Ignore())
            );
            // The result is assigned back, so a missing UserAllowance gets a new object from
            // AutoMapper instead of staying null.
            b.UserAllowance = Mapper.Map(a.Allowance, b.UserAllowance);
            // A stored list is expanded using the allowance's FormatType. With no stored list,
            // PAMediaType.DefaultMediaList for the same FormatType is used instead.
            b.UserAllowance.BWMediaList = (a.Allowance.FormatBW != null) ? a.Allowance.FormatBW.ToList(a.Allowance.FormatType) : PAMediaType.DefaultMediaList(a.Allowance.FormatType);
            b.UserAllowance.ColorMediaList = (a.Allowance.FormatColor != null) ? a.Allowance.FormatColor.ToList(a.Allowance.FormatType) : PAMediaType.DefaultMediaList(a.Allowance.FormatType);
        }
    }
}
