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
            // TaskScheduleId and ScheduleId are mapped to two separate keys, Id and ObjectId,
            // which must be kept apart.
            existingDomain.Id = model.TaskScheduleId;
            existingDomain.ObjectId = model.ScheduleId;
            existingDomain.IsActive = model.Active;
            base.MapToDomain(existingDomain, model);
        }

        /// <inheritdoc />
        public override void MapToModel(ScheduleEditViewModel existingModel, Models.PATaskSchedule domainModel)
        {
            // Both casts throw when Id or ObjectId is null, so the edit form only works with a
            // schedule that has already been saved.
            existingModel.TaskScheduleId = (int)domainModel.Id;
            existingModel.ScheduleId = (int)domainModel.ObjectId;
            existingModel.Active = domainModel.IsActive;
            base.MapToModel(existingModel, domainModel);
        }
    }
}
