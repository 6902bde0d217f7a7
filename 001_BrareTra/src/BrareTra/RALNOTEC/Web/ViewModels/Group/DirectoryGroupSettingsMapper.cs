/*
 * Defines how directory group settings are copied between the view model and the domain model in
 * both directions, registering the map once in the static constructor.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    public class DirectoryGroupSettingsMapper : BaseModelMapper<DirectoryGroupSettingsViewModel, DirectoryGroupSettings>
    {
        /// <summary>
        /// Runs once for the type before it is first used, so the map is registered before any
        /// mapping goes through this class.
        /// </summary>
        static DirectoryGroupSettingsMapper()
        {
            SafeMapper.CreateMap<DirectoryGroupSettingsViewModel, DirectoryGroupSettings>()
                .ForMember(d => d.GroupId, opt => opt.MapFrom(s => s.GroupId))
                .ForMember(d => d.FilterType, opt => opt.MapFrom(s => s.FilterType))
                .ForMember(d => d.ExcludeChildOUs, opt => opt.MapFrom(s => s.ExcludeChildOUs))
                .ForMember(d => d.DirectoryDataField, opt => opt.MapFrom(s => s.AttributeName))
                .ForMember(d => d.DirectoryDataValue, opt => opt.MapFrom(s => s.AttributeValue))
                .ForMember(d => d.Domain, opt => opt.MapFrom(s => s.Domain))
                .ReverseMap()
                .ForMember(d => d.OrganizationalUnits, opt => opt.Ignore())
                .ForMember(d => d.SecurityGroups, opt => opt.Ignore());
        }
        /// <summary>
        /// Leaves both arguments unchanged.
        /// </summary>
        public override void MapToModel(DirectoryGroupSettingsViewModel existingModel, DirectoryGroupSettings domainModel)
        { }
        public override void MapToDomain(DirectoryGroupSettings existingDomain, DirectoryGroupSettingsViewModel model)
        { }
    }
}
