using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public partial class ParameterDateRange
    {
        /// <summary>A custom range's end as the time of that zone; an unset date stays unset.</summary>
        private static DateTime convertToTimeZone(DateTime value, TimeZoneInfo timeZone)
        {
            return value == DateTime.MinValue ? value : TimeZoneInfo.ConvertTime(value, timeZone);
        }
    }

    internal static class DateRangeParsing
    {
        /// <summary>
        /// The start and end of a range: a custom range's own ends, else the range as DateRangeExtensions.Range reckons
        /// it in the server's zone.
        /// </summary>
        public static (DateTime startDate, DateTime endDate) ParseDateRange(this PADateRangeType rangeType, DateTime customStart, DateTime customEnd)
        {
            if (rangeType == PADateRangeType.Custom)
                return (customStart, customEnd);
            DateTime from, to;
            rangeType.Range(TimeZoneInfo.Local, out from, out to, false);
            return (from, to);
        }
    }
}
