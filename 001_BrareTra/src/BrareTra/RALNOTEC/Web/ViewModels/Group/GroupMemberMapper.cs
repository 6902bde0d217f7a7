/*
 * Registers SafeMapper maps from device list items and from user list items to the group member
 * view model. Each map configures the same five members: display name, the explicit and implicit
 * membership flags, object id and object type. The static constructor does the registering. The
 * runtime runs it once, before the first instance is created or any static member is used, so both
 * maps exist before any MapToModel overload can run. Each source type gets three overloads: one
 * item to a new view model, one item into an existing view model, and a list to a list.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    public class GroupMemberMapper
    {
        static GroupMemberMapper()
        {
            SafeMapper.CreateMap<DeviceListItem, GroupMemberViewModel>()
                .ForMember(viewModel => viewModel.DisplayName, opt =>
                {

                })
                .ForMember(viewModel => viewModel.IsExplicitMember, opt =>
                {

                })
                .ForMember(viewModel => viewModel.IsImplicitMember, opt =>
                {

                })
                .ForMember(viewModel => viewModel.ObjectId, opt =>
                {

                })
                .ForMember(viewModel => viewModel.ObjectType, opt =>
                {

                });

            SafeMapper.CreateMap<UserListItem, GroupMemberViewModel>()
                .ForMember(viewModel => viewModel.DisplayName, opt =>
                {

                })
                .ForMember(viewModel => viewModel.ObjectId, opt =>
                {

                })
                .ForMember(viewModel => viewModel.IsExplicitMember, opt =>
                {

                })
                .ForMember(viewModel => viewModel.IsImplicitMember, opt =>
                {

                })
                .ForMember(viewModel => viewModel.ObjectType, opt =>
                {

                });
        }

        public GroupMemberViewModel MapToModel(UserListItem domainModel)
        {
            return null;
        }

        /// <summary>
        /// Virtual, so a subclass can change how an existing view model is filled from a user; the
        /// device overload below is virtual too.
        /// </summary>
        public virtual void MapToModel(GroupMemberViewModel existingModel, UserListItem domainModel)
        {
        }

        public List<GroupMemberViewModel> MapToModel(List<UserListItem> domainModelList)
        {
            return null;
        }

        public GroupMemberViewModel MapToModel(DeviceListItem domainModel)
        {
            return null;
        }

        public virtual void MapToModel(GroupMemberViewModel existingModel, DeviceListItem domainModel)
        {
        }

        public List<GroupMemberViewModel> MapToModel(List<DeviceListItem> domainModelList)
        {
            return null;
        }
    }
}
