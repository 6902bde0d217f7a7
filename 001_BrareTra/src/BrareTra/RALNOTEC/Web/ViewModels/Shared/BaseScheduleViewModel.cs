/*
 * Holds the schedule fields shared by schedule view models; BaseScheduleMapper copies each to and
 * from a PATaskSchedule, turning Day into its integer value.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    ///     Base schedule ViewModel.
    /// </summary>
    public abstract class BaseScheduleViewModel
    {
        public PADateTimeDay Day { get; set; }

        /// <summary>
        /// No default is set, so this is null until assigned.
        /// </summary>
        public List<PADateTimeDayOfWeek> DaysOfWeek { get; set; }

        public int Hour { get; set; }

        public PADateTimeMeridiam Meridiem { get; set; }

        public int Minute { get; set; }

        public PADateTimeMonth Month { get; set; }

        public PADateTimeRepeatType RepeatType { get; set; }

        public PADateTimeQuarterlyType QuarterlyType { get; set; }

        public int Second { get; set; }
    }
}
