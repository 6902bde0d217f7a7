using System;
using System.Collections.Generic;
using System.Linq;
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
            // The schedule keeps Repeat* numbers: the day and month as their enum values, the days
            // of the week as one set of flags, the hour on a 24-hour clock (the form's 12-hour
            // Hour and Meridiem).
            existingDomain.RepeatDay = (int)model.Day;
            existingDomain.RepeatDayOfWeek = (model.DaysOfWeek ?? new List<PADateTimeDayOfWeek>()).Aggregate(PADateTimeDayOfWeek.None, (all, day) => all | day);
            existingDomain.RepeatHour = model.Hour % 12 + (model.Meridiem == PADateTimeMeridiam.PM ? 12 : 0);
            existingDomain.RepeatMinute = model.Minute;
            existingDomain.RepeatMonth = (int)model.Month;
            existingDomain.RepeatType = model.RepeatType;
            existingDomain.QuarterlyType = model.QuarterlyType;
            existingDomain.RepeatSecond = model.Second;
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
            existingModel.Day = (PADateTimeDay) domainModel.RepeatDay;
            existingModel.DaysOfWeek = Enum.GetValues(typeof(PADateTimeDayOfWeek)).Cast<PADateTimeDayOfWeek>().Where(day => day != PADateTimeDayOfWeek.None && (domainModel.RepeatDayOfWeek & day) == day && ((int)day & ((int)day - 1)) == 0).ToList();
            existingModel.Hour = domainModel.RepeatHour % 12 == 0 ? 12 : domainModel.RepeatHour % 12;
            existingModel.Meridiem = domainModel.RepeatHour >= 12 ? PADateTimeMeridiam.PM : PADateTimeMeridiam.AM;
            existingModel.Minute = domainModel.RepeatMinute;
            existingModel.Month = (PADateTimeMonth)domainModel.RepeatMonth;
            existingModel.QuarterlyType = domainModel.QuarterlyType;
            existingModel.RepeatType = domainModel.RepeatType;
            existingModel.Second = domainModel.RepeatSecond;
        }
    }
}
