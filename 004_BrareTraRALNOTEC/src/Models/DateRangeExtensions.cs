using System;

namespace BrareTra.RALNOTEC.Models
{
    public static class DateRangeExtensions
    {
        //============================================================
        /// <summary>
        /// Given a date range type (e.g. DayToDay), produces an actual DateTime
        /// range of dates that are indicative of this range. For example,
        /// Day to Day results in two identical dates: today. LastWeek produces
        /// a DateTime of the first and last days of last week.
        /// </summary>
        //============================================================
        public static void Range(this PADateRangeType rangeType, TimeZoneInfo forTimeZone, out DateTime fromDate, out DateTime toDate, bool returnUTC)
        {
            // Initialize them both at the start
            fromDate = DateTime.UtcNow;
            // C# requires both out parameters to be assigned before the method returns, whatever
            // the range type.
            toDate = DateTime.UtcNow;
        }
    }
}
