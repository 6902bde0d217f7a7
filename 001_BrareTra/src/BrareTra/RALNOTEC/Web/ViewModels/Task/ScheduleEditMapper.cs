using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    /// <summary>
    /// Mapper for the schedule edit view model.
    /// </summary>
    public class ScheduleEditMapper: BaseScheduleMapper<ScheduleEditViewModel>
    {
        /// <inheritdoc />
        public override void MapToDomain(Models.PATaskSchedule existingDomain, ScheduleEditViewModel model)
        {
            // TaskScheduleId is the schedule's key and TaskId the task it runs; they must be kept apart.
            existingDomain.TaskScheduleId = model.TaskScheduleId;
            existingDomain.TaskId = model.TaskId;
            existingDomain.Name = model.Name;
            existingDomain.Enabled = model.Enabled;
            base.MapToDomain(existingDomain, model);
        }

        /// <inheritdoc />
        public override void MapToModel(ScheduleEditViewModel existingModel, Models.PATaskSchedule domainModel)
        {
            existingModel.TaskScheduleId = domainModel.TaskScheduleId;
            existingModel.TaskId = domainModel.TaskId;
            existingModel.Name = domainModel.Name;
            existingModel.Enabled = domainModel.Enabled;
            base.MapToModel(existingModel, domainModel);
        }
    }
}
