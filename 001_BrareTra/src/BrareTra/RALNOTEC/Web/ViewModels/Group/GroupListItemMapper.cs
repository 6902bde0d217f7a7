using AutoMapper;
using System;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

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
                .ForMember(vm => vm.GroupId, opt => { opt.ResolveUsing(src => src.GroupId); })
                .ForMember(vm => vm.Name, opt => { opt.ResolveUsing(src => src.Name); })
                .ForMember(vm => vm.Type, opt => { opt.ResolveUsing(src => src.Type); })
                .ForMember(vm => vm.ParentGroupId, opt => { opt.ResolveUsing(src => src.ParentGroupId); })
                .ForMember(vm => vm.IsDirectoryGroup, opt => { opt.ResolveUsing(src => src.IsDirectoryGroup); })
                ;
        }
    }
}
