using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    ///     Base schedule mapper.
    /// </summary>
    /// <typeparam name="TScheduleViewModel">Schedule ViewModel</typeparam>
    public abstract class BaseScheduleMapper<TScheduleViewModel> : BaseModelMapper<TScheduleViewModel, PATaskSchedule>
        where TScheduleViewModel : BaseScheduleViewModel, new()
    {
        /// <summary>
        /// Map a model to a domain model.
        /// </summary>
        /// <param name="existingDomain">Existing domain model.</param>
        /// <param name="model">Model.</param>
        public override void MapToDomain(PATaskSchedule existingDomain, TScheduleViewModel model)
        {
            // Day is written as its number, and MapToModel rebuilds it by casting DayAsDate back, so
            // both directions must keep to that conversion.
            existingDomain.DayAsDate = (int)model.Day;
            existingDomain.DaysOfWeek = model.DaysOfWeek;
            existingDomain.Hour = model.Hour;
            existingDomain.Meridiam = model.Meridiem;
            existingDomain.Minute = model.Minute;
            existingDomain.Month = model.Month;
            existingDomain.RepeatType = model.RepeatType;
            // Domain members Meridiam and QuaterlyType keep their own spelling, so each pairs with
            // Meridiem and QuarterlyType on the view model.
            existingDomain.QuaterlyType = model.QuarterlyType;
            existingDomain.Second = model.Second;
        }

        /// <summary>
        /// Map a domain model to a model.
        /// </summary>
        /// <param name="existingModel">Existing model.</param>
        /// <param name="domainModel">Domain model.</param>
        public override void MapToModel(TScheduleViewModel existingModel, PATaskSchedule domainModel)
        {
            // Every schedule field written in MapToDomain is read back here; a field added to one
            // method must be added to the other or it is lost on a round trip.
            existingModel.Day = (PADateTimeDay) domainModel.DayAsDate;
            existingModel.DaysOfWeek = domainModel.DaysOfWeek;
            existingModel.Hour = domainModel.Hour;
            existingModel.Meridiem = domainModel.Meridiam;
            existingModel.Minute = domainModel.Minute;
            existingModel.Month = domainModel.Month;
            existingModel.QuarterlyType = domainModel.QuaterlyType;
            existingModel.RepeatType = domainModel.RepeatType;
            existingModel.Second = domainModel.Second;
        }
    }
}
