/*
 * Copies a task status record onto a row of the recent list. The nullable end time becomes a plain
 * value, and the payload type is reduced to a download flag. Only MapToModel does any work;
 * MapToDomain leaves the domain object as it was.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.Models;

    public class RecentListItemMapper : BaseModelMapper<RecentListItemViewModel, PATaskStatus>
    {
        public override void MapToModel(RecentListItemViewModel existingModel, PATaskStatus domainModel)
        {
            existingModel.InitiatorId = domainModel.InitiatorId;
            existingModel.InitiatorType = domainModel.InitiatorType;
            // The end time must be set before mapping, because Value throws
            // InvalidOperationException when the nullable is empty.
            existingModel.EndTimeStamp = domainModel.EndTimeStamp.Value;
            existingModel.Name = domainModel.Name;
            existingModel.State = domainModel.State;
            existingModel.StateUpdateTime = domainModel.UpdateTimeStamp;
            existingModel.TaskId = domainModel.TaskId;
            existingModel.TaskStatusId = domainModel.TaskStatusId;
            existingModel.InitiatorName = domainModel.InitiatorName;
            // Only a download payload offers a download.
            existingModel.HasDownload = (domainModel.PayloadType == PATaskStatusPayloadType.Download);
        }

        public override void MapToDomain(PATaskStatus existingDomain, RecentListItemViewModel model)
        {
        }
    }
}
