using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.Web.ViewModels.Embedded
{
    /// <summary>
    /// Builds the restriction list shown for a device, pairing each available group with its saved
    /// restriction or a default.
    /// </summary>
    public class RestrictionMapper
    {
        private readonly DataLayer.IGroupService _groupService;

        /// <summary>
        /// Action and Allow are ignored in the maps, so callers must set them; exempt rows get
        /// Allow set to false after mapping.
        /// </summary>
        static RestrictionMapper()
        {
            SafeMapper.CreateMap<RestrictionViewModel, Restriction>()
                .ForMember(x => x.Action, opt => opt.Ignore());
            SafeMapper.CreateMap<Restriction, RestrictionViewModel>()
                .ForMember(x => x.Allow, opt => opt.Ignore());
        }

        public RestrictionMapper(DataLayer.IGroupService groupService)
        {
            _groupService = groupService;
        }

        public List<RestrictionViewModel> MapRestrictionsToModel(int embeddedId, List<Restriction> domainRestrictions)
        {
            // Get all groups that available to this devices domain(s)
            var groups = _groupService.GetGroupsForEmbeddedDomains(embeddedId);
            // Split the provided groups into the available to/exempt from lists based on the provided restrictions
            List<Restriction> available = new List<Restriction>();
            List<Restriction> exempt = new List<Restriction>();
            foreach (var grp in groups)
            {
                bool found = false;
                foreach (var domainRestriction in domainRestrictions)
                {
                    // A restriction with Action None is skipped, and the search goes on to any
                    // later restriction for this group.
                    if (domainRestriction.Action == RestrictionAction.None)
                        continue;

                    // A restriction without a group can never match by name, so skip it.
                    if (domainRestriction.EmbeddedRestrictionGroup == null)
                        continue;

                    // Groups match by name, not id; the first match wins and duplicates are
                    // ignored.
                    if (domainRestriction.EmbeddedRestrictionGroup.Name == grp.Name)
                    {
                        found = true;
                        if (domainRestriction.Action == RestrictionAction.Deny)
                            exempt.Add(domainRestriction);
                        else
                            available.Add(domainRestriction);
                        break;
                    }
                }

                // If the restrictions didn't contain the current group, add a default
                if (!found)
                {
                    // Unmatched groups get an unsaved default: Id 0 and Action None, listed with
                    // the available groups.
                    var rgrp = new Restriction
                    {
                        EmbeddedRestrictionGroup = grp,
                        Id = 0,
                        RestrictionGroupId = grp.Id,
                        EmbeddedConfigurationId = embeddedId,
                        Action = RestrictionAction.None
                    };

                    available.Add(rgrp);
                }
            }

            // Map the provided restrictions to the viewmodel
            var availableModel = available.Select(SafeMapper.Map<Restriction, RestrictionViewModel>).ToList();
            // Only exempt rows have Allow forced to false; available rows keep whatever the model
            // defaults to.
            var exemptModel = exempt.Select(SafeMapper.Map<Restriction, RestrictionViewModel>).ToList();
            // Set the model to exempt
            foreach (var r in exemptModel)
                r.Allow = false;

            // Join the sets back together to form a complete collection
            availableModel.AddRange(exemptModel);
            // Sort the collection according to their restriction orders
            availableModel = availableModel.OrderBy(x => x.Order).ToList();

            // OrderBy is stable, so equal Order values keep available rows before exempt rows.
            return availableModel;
        }
    }
}
