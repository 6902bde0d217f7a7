/*
 * Computes the next run time for minutely, hourly, daily, weekly, monthly, quarterly and yearly
 * schedules by moving a start time forward and then overwriting its clock fields. It also offers
 * setters that rebuild a DateTime with one component replaced. The schedule methods build on those
 * setters and on private helpers that clamp a day or month into range or find the next quarter
 * month or listed week day. Each value rebuilt through a DateTime constructor has Kind Unspecified
 * and loses any ticks below a millisecond, and components the code does not clamp throw
 * ArgumentOutOfRangeException when out of range.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Common
{
    public static partial class DateTimeExtensions
    {

        public static readonly DateTime SqlSafeMinDateTime = new DateTime(1800, 1, 1);

        #region Next Occurences methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime NextDateDaysOffset(this DateTime startTime, int days, int hours, int minutes)
        {
            // Adds the three offsets in turn without realigning the clock, and negative values
            // move backwards: a start of 10:17 with 1 day, 2 hours and 0 minutes gives 12:17 on
            // the following day.
            return startTime.AddDays(days).AddHours(hours).AddMinutes(minutes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime NextDateMinutelyOffset(this DateTime startTime, int minutes)
        {
            return startTime.AddMinutes(minutes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime NextDateHourlyOffset(this DateTime startTime, int minute, int second)
        {
            // Moves one hour ahead, then overwrites minute and second and zeroes the millisecond,
            // so the result can be less than an hour after the start: 10:45:30.500 with minute 15
            // and second 0 gives 11:15:00.000. Minute and second must lie in 0 to 59.
            return startTime.AddHours(1).SetMinute(minute).SetSecond(second).SetMillisecond(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime NextDateDailyOffset(this DateTime startTime, int hour, int minute, int second)
        {
            // Same pattern one day ahead: 23:40 with hour 6, minute 0 and second 0 gives 06:00:00
            // on the next day. The hour must lie in 0 to 23.
            return startTime.AddDays(1).SetHour(hour).SetMinute(minute).SetSecond(second).SetMillisecond(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime NextDateQuarterlyOffset(this DateTime startTime, PADateTimeQuarterlyType quarterlyType, int hour, int minute, int second)
        {
            // SetNextQuarter returns the first day of a later month, never the start month itself.
            // Only its year and month are kept here, and the time comes from the arguments with
            // milliseconds at zero.
            var nextMonth = startTime.SetNextQuarter(quarterlyType);

            return new DateTime(nextMonth.Year, nextMonth.Month, 1, hour, minute, second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime NextDateMonthlyOffset(this DateTime startTime, int day, int hour, int minute, int second)
        {
            // Only the year and month of this value are used. The requested day is clamped against
            // that month, so day 31 gives 30 when the next month has 30 days, and day 0 or below
            // gives 1.
            var nextMonth = startTime.AddMonths(1);

            var nextDay = ClampDayToMonth(day, nextMonth.Year, nextMonth.Month);

            return new DateTime(nextMonth.Year, nextMonth.Month, nextDay, hour, minute, second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime NextDateWeeklyOffset(this DateTime startTime, List<DayOfWeek> days, int hour, int minute, int second)
        {
            // The chosen day always falls after the start date, and none of the start's clock
            // fields carry over.
            var nextDay = startTime.NextDayOfWeek(days);

            return new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, hour, minute, second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime NextDateYearlyOffset(this DateTime startTime, int month, int day, int hour, int minute, int second)
        {
            var zeroBasedYear = startTime.Year;

            // The year stays when the start month is before the target month, or is the same month
            // with the start day at or before the clamped target day; otherwise it moves on by
            // one. Only dates are compared, so a start on the target day stays in the current year
            // even if its time of day is already past the given time. Example: a start on day 10
            // of month 3 keeps its year for target month 3, day 10, and moves one year on for
            // target month 2.
            var year = startTime.Year +
                       (startTime.Month < month ||
                        (startTime.Month == month &&
                         startTime.Day <= ClampDayToMonth(day, zeroBasedYear, month))
                           ? 0
                           : 1);

            // The day is clamped again for the chosen year, so day 29 of month 2 becomes 28 in a
            // non-leap year. A month outside 1 to 12 makes DaysInMonth throw.
            return new DateTime(year, month, ClampDayToMonth(day, year, month), hour, minute, second);
        }

        #endregion

        #region Set methods

        /// <summary>
        /// Set day
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime SetDay(this DateTime dateTime, int value)
        {
            // The day is clamped into the current month, so 31 gives 30 in a 30-day month. The
            // time of day is kept.
            return new DateTime(dateTime.Year, dateTime.Month, ClampDayToMonth(value, dateTime.Year, dateTime.Month), dateTime.Hour, dateTime.Minute, dateTime.Second,
                dateTime.Millisecond);
        }

        /// <summary>
        /// Set day to max days in month for existing month and year.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime SetDayEnd(this DateTime dateTime)
        {
            // DaysInMonth accounts for leap years: month 2 gives 29 in a leap year and 28
            // otherwise.
            var getMaxDayForMonthYear = DateTime.DaysInMonth(dateTime.Year, dateTime.Month);

            return new DateTime(dateTime.Year, dateTime.Month, getMaxDayForMonthYear, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime SetDayStart(this DateTime dateTime)
        {
            var getMaxDayForMonthYear = 1;

            return new DateTime(dateTime.Year, dateTime.Month, getMaxDayForMonthYear, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond);
        }

        /// <summary>
        /// Set hour
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime SetHour(this DateTime dateTime, int value)
        {
            // The hour is not clamped, so values outside 0 to 23 make the constructor throw. The
            // minute, second and millisecond setters below follow the same rule for their own
            // ranges.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, value, dateTime.Minute, dateTime.Second,
                dateTime.Millisecond);
        }

        /// <summary>
        /// Set millisecond
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime SetMillisecond(this DateTime dateTime, int value)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second,
                     value);
        }

        /// <summary>
        /// Set minute
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime SetMinute(this DateTime dateTime, int value)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, value, dateTime.Second,
                dateTime.Millisecond);
        }

        /// <summary>
        /// Set month
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime SetMonth(this DateTime dateTime, int value)
        {
            // Only the month is clamped to 1 to 12. The day is kept, so it must exist in the new
            // month: moving day 31 to month 4 throws ArgumentOutOfRangeException.
            return new DateTime(dateTime.Year, value.ClampMonth(), dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second,
                dateTime.Millisecond);
        }

        /// <summary>
        /// Set second
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime SetSecond(this DateTime dateTime, int value)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, value,
                dateTime.Millisecond);
        }

        #endregion

        #region Helpers

        private static int ClampDayToMonth(int day, int year, int month)
        {
            // Pins the day between 1 and the length of the month: day 31 in month 2 of a non-leap
            // year gives 28, and day -3 gives 1.
            return Math.Max(1, Math.Min(day, DateTime.DaysInMonth(year, month)));
        }

        private static int ClampMonth(this int month)
        {
            // 13 becomes 12, and 0 or below becomes 1.
            return Math.Max(1, Math.Min(month, 12));
        }

        /// <summary>
        /// First day of the next month after startTime that starts (Start) or ends (End) a quarter.
        /// </summary>
        private static DateTime SetNextQuarter(this DateTime startTime, PADateTimeQuarterlyType quarterlyType)
        {
            // Starts at the first day of the month after the start month, so a start already in a
            // matching month still advances. AddMonths carries past month 12 into the next year.
            var next = new DateTime(startTime.Year, startTime.Month, 1).AddMonths(1);
            // Start selects months with remainder 1 (months 1, 4, 7 and 10). Any other type
            // selects remainder 0 (months 3, 6, 9 and 12).
            var remainder = quarterlyType == PADateTimeQuarterlyType.Start ? 1 : 0;
            // Needs at most two extra steps: from month 4 with Start, months 5 and 6 are skipped
            // and month 7 is returned; from month 3 with End, months 4 and 5 are skipped and month
            // 6 is returned.
            while (next.Month % 3 != remainder)
                next = next.AddMonths(1);
            return next;
        }

        /// <summary>
        /// The first day after startTime that falls on one of the given week days.
        /// </summary>
        private static DateTime NextDayOfWeek(this DateTime startTime, List<DayOfWeek> days)
        {
            var next = startTime.AddDays(1);
            // A null or empty list ends the scan at once and returns the next day. Otherwise the
            // first listed week day within the following seven days is returned, so a list holding
            // only the start's own week day gives exactly one week later.
            for (var i = 0; i < 7 && days != null && days.Count > 0 && !days.Contains(next.DayOfWeek); i++)
                next = next.AddDays(1);
            return next;
        }

        #endregion
    }
}
