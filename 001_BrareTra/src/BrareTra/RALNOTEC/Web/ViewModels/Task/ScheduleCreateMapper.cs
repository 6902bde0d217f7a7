/*
 * Maps the schedule creation form to a task schedule and back. It copies Enabled, Name and TaskId
 * itself and leaves the remaining schedule fields to BaseScheduleMapper; no schedule key is mapped
 * in either direction.
 */
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    /// <summary>
    /// Mapper for the schedule creation view model
    /// </summary>
    public class ScheduleCreateMapper: BaseScheduleMapper<ScheduleCreateViewModel>
    {
        
        /// <inheritdoc />
        public override void MapToDomain(Models.PATaskSchedule existingDomain, ScheduleCreateViewModel model)
        {
            existingDomain.Enabled = model.Enabled;
            existingDomain.Name = model.Name;
            existingDomain.TaskId = model.TaskId;
            // The base mapper runs after these assignments, so any field it also writes ends up
            // with the base mapper's value.
            base.MapToDomain(existingDomain,model);
        }

        /// <inheritdoc />
        public override void MapToModel(ScheduleCreateViewModel existingModel, Models.PATaskSchedule domainModel)
        {
            existingModel.Enabled = domainModel.Enabled;
            existingModel.Name = domainModel.Name;
            existingModel.TaskId = domainModel.TaskId;
            base.MapToModel(existingModel, domainModel);
        }

    }
}
