using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A date range resolved from its type: the custom dates as given, any other type the range
    /// DateRangeExtensions.Range gives for it on the server's clock (now), in the server's zone;
    /// All has no dates.
    /// </summary>
    public class DateRange
    {
        public DateRange(PADateRangeType rangeType, string customFromDate, string customToDate, DateTime now)
        {
            RangeType = rangeType;
            if (rangeType == PADateRangeType.Custom)
            {
                FromDate = Parse(customFromDate);
                ToDate = Parse(customToDate);
            }
            else if (rangeType != PADateRangeType.All)
            {
                DateTime from, to;
                rangeType.Range(TimeZoneInfo.Local, out from, out to, false);
                FromDate = from;
                ToDate = to;
            }
        }

        public PADateRangeType RangeType { get; private set; }

        public DateTime? FromDate { get; private set; }

        public DateTime? ToDate { get; private set; }

        private static DateTime? Parse(string date)
        {
            DateTime parsed;
            return DateTime.TryParse(date, out parsed) ? parsed : (DateTime?)null;
        }
    }

    public static class DateRangeFormatExtensions
    {
        /// <summary>
        /// The date in the user's date (includeTime false) or date and time format; empty when there is none.
        /// </summary>
        public static string ToMaskedDateTimeString(this DateTime? date, DateTimePreference dateTimePreference, bool includeTime = true)
        {
            if (date == null)
                return string.Empty;
            return dateTimePreference.Format(date.Value, includeTime ? PADateTimeFormatOption.Both : PADateTimeFormatOption.DateOnly);
        }
    }
}
