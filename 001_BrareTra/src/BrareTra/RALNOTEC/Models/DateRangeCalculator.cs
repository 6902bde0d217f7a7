using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The first and last moment of a date range in the server's time zone (the report subtitles' dates).
    /// </summary>
    public class DateRangeCalculator
    {
        public DateTime StartDate { get; private set; }
        public DateTime EndDate { get; private set; }

        public DateRangeCalculator CalculateDateRange(PADateRangeType rangeType)
        {
            DateTime from, to;
            rangeType.Range(TimeZoneInfo.Local, out from, out to, false);
            StartDate = from;
            EndDate = to;
            return this;
        }
    }
}
