/*
 * Converts between the group view model and the group domain model. A mapping registered once in
 * the static constructor covers name, ids, membership type and directory flag in both directions.
 * The two override methods copy nothing.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Area;
using BrareTra.RALNOTEC.Web.ViewModels.Printer;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
	public class GroupMapper : BaseModelMapper<GroupViewModel, BrareTra.RALNOTEC.Models.Group>
	{
		private DirectoryGroupSettingsMapper _directoryGroupSettingsMapper;

		/// <summary>
		/// Runs once before the class is first used, so the map is registered only once however
		/// many mappers are created.
		/// </summary>
		static GroupMapper()
		{
			SafeMapper.CreateMap<GroupViewModel, BrareTra.RALNOTEC.Models.Group>()
				.ForMember(m => m.Name, opt => opt.MapFrom(o => o.Name))
				.ForMember(m => m.GroupId, opt => opt.MapFrom(o => o.GroupId))
				.ForMember(m => m.ParentGroupId, opt => opt.MapFrom(o => o.ParentGroupId))
				.ForMember(m => m.Type, opt => opt.MapFrom(o => o.Type))
				.ForMember(m => m.IsDirectoryGroup, opt => opt.MapFrom(o => o.IsDirectoryGroup))
				

				.ReverseMap()
				.ForMember(m => m.Name, opt => opt.MapFrom(o => o.Name))
				.ForMember(m => m.GroupId, opt => opt.MapFrom(o => o.GroupId))
				.ForMember(m => m.ParentGroupId, opt => opt.MapFrom(o => o.ParentGroupId))
				.ForMember(m => m.Type, opt => opt.MapFrom(o => o.Type))
				.ForMember(m => m.IsDirectoryGroup, opt => opt.MapFrom(o => o.IsDirectoryGroup))
				;
		}

		public override void MapToModel(GroupViewModel existingModel, BrareTra.RALNOTEC.Models.Group domainModel)
		{
			
		}

		public override void MapToDomain(BrareTra.RALNOTEC.Models.Group existingDomain, GroupViewModel model)
		{
	     
 
		}
	}
}
