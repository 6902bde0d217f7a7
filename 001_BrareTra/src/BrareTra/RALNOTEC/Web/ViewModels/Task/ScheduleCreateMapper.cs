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
            // IsActive is set before the base mapping runs, so the base mapper can still overwrite
            // it.
            existingDomain.IsActive = model.Active;
            base.MapToDomain(existingDomain,model);
        }

        /// <inheritdoc />
        public override void MapToModel(ScheduleCreateViewModel existingModel, Models.PATaskSchedule domainModel)
        {
            // The create form's Active flag is the only field handled here; the base mapper
            // handles everything else.
            existingModel.Active = domainModel.IsActive;
            base.MapToModel(existingModel, domainModel);
        }

    }
}
