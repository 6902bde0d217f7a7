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
            existingDomain.TaskScheduleId = model.TaskScheduleId;
            // A null NextRun leaves the stored value as it is, so it is never cleared from
            // this form.
            if(model.NextRun != null)
                existingDomain.NextRun = model.NextRun.Value;
            existingDomain.LastRun = model.LastRun;
            existingDomain.Enabled = model.Enabled;
        }

        /// <inheritdoc />
        public override void MapToModel(ScheduleListItemViewModel existingModel, TaskScheduleListItem domainModel)
        {
            // Name, TaskName and IsRunning are written only toward the form and are never copied
            // back into the domain object.
            existingModel.TaskScheduleId = domainModel.TaskScheduleId;
            existingModel.Name = domainModel.Name;
            existingModel.TaskName = domainModel.TaskName;
            existingModel.Enabled = domainModel.Enabled;
            existingModel.IsRunning = domainModel.IsRunning;
            existingModel.NextRun = domainModel.NextRun;
            existingModel.LastRun = domainModel.LastRun;
        }
    }
}
