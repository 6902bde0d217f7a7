using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    /// <summary>
    /// Task Schedule List Item Mapper
    /// </summary>
    public class ScheduleListItemMapper :
        BaseModelMapper<ScheduleListItemViewModel, TaskScheduleListItem>
    {
        /// <inheritdoc />
        public override void MapToDomain(TaskScheduleListItem existingDomain, ScheduleListItemViewModel model)
        {
            // ObjectId is sent to the form as TaskScheduleId, not the schedule's Id.
            existingDomain.ObjectId = model.TaskScheduleId;
            // A null NextExecution leaves the stored value as it is, so it is never cleared from
            // this form.
            if(model.NextExecution != null)
                existingDomain.NextExecution = model.NextExecution.Value;
            existingDomain.StartTimeStamp = model.StartOn;
            existingDomain.IsActive = model.Active;
        }

        /// <inheritdoc />
        public override void MapToModel(ScheduleListItemViewModel existingModel, TaskScheduleListItem domainModel)
        {
            // Name, LastStatus and TaskId are written only toward the form and are never copied
            // back into the domain object.
            existingModel.TaskScheduleId = domainModel.ObjectId;
            existingModel.ScheduleName = domainModel.Name;
            existingModel.Active = domainModel.IsActive;
            existingModel.LastStatus = domainModel.LastStatus;
            existingModel.NextExecution = domainModel.NextExecution;
            existingModel.StartOn = domainModel.StartTimeStamp;
            existingModel.TaskId = domainModel.TaskId;
        }
    }
}
