using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Maps between the queue edit form and the Models.Queue domain entity through the
    /// BaseModelMapper contract.
    /// </summary>
    public class QueueInlineMapper : BaseModelMapper<EditViewModel, Models.Queue>
    {
        /// <summary>
        /// Writes the edited form values onto an existing domain queue rather than creating a new
        /// one.
        /// </summary>
        public override void MapToDomain(Models.Queue existingDomain, EditViewModel model)
        {
        }

        /// <summary>
        /// Fills an existing edit model from the domain queue, the reverse direction of
        /// MapToDomain.
        /// </summary>
        public override void MapToModel(EditViewModel existingModel, Models.Queue domainModel)
        {
        }

        public List<AliasListItemViewModel> MapAliasesToModel(int queueId, List<Models.QueueAliasListItem> aliases)
        {
            return null;
        }

        public List<RemotePrintServiceUserViewModel> MapRemotePrintServiceUserToModel(List<Models.QueueRemotePrintServiceUserItem> users)
        {
            return null;
        }

        public List<Models.QueueRemotePrintServiceUsers> MapRemotePrintServiceUserToEntity(List<RemotePrintServiceUserViewModel> users)
        {
            return null;
        }

        public List<RemotePrintServiceUserViewModel> MapUserToModel(List<Models.UserListItem> domainModelList)
        {

            return null;
        }

        private void AddOrRemoveFlag(Models.PAQueueAdvancedFlags flag, Models.Queue domainModel, bool value)
        {

        }
    }
}
