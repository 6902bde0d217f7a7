/*
 * Converts a task status history record into a row of the history list and back, with one method
 * for each direction. A few row fields are derived rather than copied, and the reverse mapping
 * writes back only part of the fields.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    /// <summary>
    /// History List Item Mapper
    /// </summary>
    public class HistoryListItemMapper :
        BaseModelMapper<HistoryListItemViewModel, PATaskStatus>
    {
        /// <inheritdoc />
        public override void MapToModel(HistoryListItemViewModel existingModel, PATaskStatus domainModel)
        {
            existingModel.TaskStatusId = domainModel.TaskStatusId;
            // A record with no end time shows default(DateTime), which is 0001-01-01, rather than
            // an empty value.
            existingModel.EndTimeStamp = domainModel.EndTimeStamp.GetValueOrDefault();
            // The download flag is derived: it is true only when the payload type equals Download.
            existingModel.HasDownload = (domainModel.PayloadType == PATaskStatusPayloadType.Download);
            existingModel.TaskId = domainModel.TaskId;
            existingModel.InitiatorType = domainModel.InitiatorType;
            existingModel.InitiatorId = domainModel.InitiatorId;
            existingModel.InitiatorName = domainModel.InitiatorName;
            existingModel.Name = domainModel.Name;
            existingModel.State = domainModel.State;
            existingModel.TaskClass = domainModel.TaskClass;
            existingModel.StartTimeStamp = domainModel.StartTimeStamp;
        }

        /// <inheritdoc />
        public override void MapToDomain(PATaskStatus existingDomain, HistoryListItemViewModel model)
        {
            // InitiatorId, InitiatorName and PayloadType are not written back, so the domain
            // object keeps its own values for them; EndTimeStamp always receives a value,
            // including 0001-01-01 for a row that had none.
            existingDomain.TaskStatusId = model.TaskStatusId;
            existingDomain.EndTimeStamp = model.EndTimeStamp;
            existingDomain.InitiatorType = model.InitiatorType;
            existingDomain.Name = model.Name;
            existingDomain.TaskClass = model.TaskClass;
            existingDomain.StartTimeStamp = model.StartTimeStamp;
            existingDomain.State = model.State;
            existingDomain.TaskId = model.TaskId;
        }
    }
}
