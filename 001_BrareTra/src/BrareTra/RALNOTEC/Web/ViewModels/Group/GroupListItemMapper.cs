using AutoMapper;
using System;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
	public class GroupListItemMapper : BaseModelMapper<GroupListItemViewModel, Models.Group>
	{
        /// <summary>
        /// The static constructor registers the map once per AppDomain, before the first mapping by
        /// this type.
        /// </summary>
        static GroupListItemMapper()
        {
            // Each member is mapped explicitly, so renaming a property on either side shows up
            // here rather than leaving it silently unmapped.
            var mapping = SafeMapper.CreateMap<Models.Group, GroupListItemViewModel>()
                .ForMember(vm => vm.GroupId, opt => { opt.MapFrom(src => src.GroupId); })
                .ForMember(vm => vm.Name, opt => { opt.MapFrom(src => src.Name); })
                .ForMember(vm => vm.Type, opt => { opt.MapFrom(src => src.Type); })
                .ForMember(vm => vm.ParentGroupId, opt => { opt.MapFrom(src => src.ParentGroupId); })
                .ForMember(vm => vm.IsDirectoryGroup, opt => { opt.MapFrom(src => src.IsDirectoryGroup); })
                ;
        }

        private readonly Dictionary<GroupListItemViewModel, GroupListItemViewModel> _parents = new Dictionary<GroupListItemViewModel, GroupListItemViewModel>();

        /// <summary>The item new items are added under: the first item mapped, until BackToParent moves up.</summary>
        public GroupListItemViewModel ActiveItem { get; private set; }

        /// <summary>Every item mapped, in order (not the first one's ancestors).</summary>
        public List<GroupListItemViewModel> SearchResults { get; } = new List<GroupListItemViewModel>();

        /// <summary>
        /// Maps a group (none gives an empty item) and adds it under the active item; a group already
        /// there is not added again. The first group comes under its ancestors (ParentGroup), each
        /// mapped above it, and is the active item then, so BackToParent climbs them.
        /// </summary>
        public GroupListItemViewModel MapItem(Models.Group group)
        {
            bool underAncestors = ActiveItem == null && group?.ParentGroup != null;
            if (underAncestors)
            {
                MapItem(group.ParentGroup);
                // the ancestors hold the tree; they are no results
                SearchResults.Clear();
            }
            var mapped = group == null ? null : ActiveItem?.Children.Find(c => c.GroupId == group.GroupId);
            if (mapped != null)
                return mapped;
            var item = group == null ? new GroupListItemViewModel() : MapToModel(group);
            item.Children = new List<GroupListItemViewModel>();
            if (ActiveItem == null)
                ActiveItem = item;
            else
            {
                ActiveItem.Children.Add(item);
                _parents[item] = ActiveItem;
            }
            if (underAncestors)
                ActiveItem = item;
            SearchResults.Add(item);
            return item;
        }

        /// <summary>Makes the item's parent the active item; the top item stays active.</summary>
        public void BackToParent(GroupListItemViewModel item)
        {
            GroupListItemViewModel parent;
            if (_parents.TryGetValue(item, out parent))
                ActiveItem = parent;
        }
    }
}
