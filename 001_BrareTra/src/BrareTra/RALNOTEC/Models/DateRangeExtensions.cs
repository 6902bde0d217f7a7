using System;
using System.Linq;
using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    public static class DateRangeExtensions
    {
        /// <param name="forTimeZone">This is the reference timezone for the range and will be used to get the *local* time in that timezone. The output can be an output in that timezone or UTC (the value of returnUTC is input not output).</param>
        public static void Range(this PADateRangeType rangeType, TimeZoneInfo forTimeZone, out DateTime fromDate, out DateTime toDate, bool returnUTC)
        {
            bool sortResult = false;
            // The current wall-clock time in the reporting zone, so "today" and "this week" follow
            // that zone rather than the server.
            DateTime designatedLocalTime = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.Local, forTimeZone);
            DateTime from;
            DateTime to;

            switch (rangeType)
            {
                case PADateRangeType.ThisWeek:
                case PADateRangeType.LastWeek:

                    DateTime firstDayOfWeek = new DateTime();

                    // First, get the first day of the week...

                    int offset = (int)designatedLocalTime.DayOfWeek - 1;
                    // DayOfWeek counts Sunday as 0, so Sunday gives -1; 6 steps back to the
                    // Monday, making weeks run Monday to Monday. Example: Wednesday is 3, offset
                    // 2.
                    if (offset < 0)
                    {
                        offset = 6;
                    }

                    firstDayOfWeek = designatedLocalTime.AddDays(-offset);
                    from = new DateTime(firstDayOfWeek.Year, firstDayOfWeek.Month, firstDayOfWeek.Day, 00, 00, 00, DateTimeKind.Unspecified);
                    // The end bound is the start of the next period, so the range is meant to be
                    // used as from inclusive, to exclusive.
                    to = from.AddDays(7);

                    if (rangeType == PADateRangeType.LastWeek)
                    {
                        from -= new TimeSpan(7, 0, 0, 0); // ...then, if we're in a previous week, rewind the startdate.
                        to -= new TimeSpan(7, 0, 0, 0);

                        sortResult = true;
                    }

                    break;

                case PADateRangeType.ThisMonth:
                case PADateRangeType.LastMonth:

                    from = new DateTime(designatedLocalTime.Year, designatedLocalTime.Month, 1, 0, 0, 0, DateTimeKind.Unspecified);
                    to = from.AddMonths(1);

                    if (rangeType == PADateRangeType.LastMonth)
                    {
                        // AddMonths on both bounds keeps each on the 1st, so last month's length
                        // is right (e.g. 1 Feb to 1 Mar).
                        from = from.AddMonths(-1);
                        to = to.AddMonths(-1);

                        sortResult = true;
                    }

                    break;

                case PADateRangeType.ThisQuarter:
                case PADateRangeType.LastQuarter:
                case PADateRangeType.ThisYear:
                case PADateRangeType.LastYear:

                    // a quarter or a year from its first day, the last one a period back
                    bool year = rangeType == PADateRangeType.ThisYear || rangeType == PADateRangeType.LastYear;
                    int months = year ? 12 : 3;
                    from = new DateTime(designatedLocalTime.Year, year ? 1 : (designatedLocalTime.Month - 1) / 3 * 3 + 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
                    if (rangeType == PADateRangeType.LastQuarter || rangeType == PADateRangeType.LastYear)
                        from = from.AddMonths(-months);
                    to = from.AddMonths(months);
                    break;

                case PADateRangeType.Last30:
                    // the 30 days before today and today
                    to = new DateTime(designatedLocalTime.Year, designatedLocalTime.Month, designatedLocalTime.Day, 0, 0, 0, DateTimeKind.Unspecified).AddDays(1);
                    from = to.AddDays(-31);
                    break;

                case PADateRangeType.Yesterday:
                    // Midnight today minus one day; the swap below never fires for this case since
                    // from is always before to.
                    from = new DateTime(designatedLocalTime.Year, designatedLocalTime.Month, designatedLocalTime.Day, 0, 0, 0, DateTimeKind.Unspecified) - new TimeSpan(1, 0, 0, 0);
                    to = from + new TimeSpan(1, 0, 0, 0);

                    sortResult = true;
                    break;

                case PADateRangeType.Today:
                default:

                    from = new DateTime(designatedLocalTime.Year, designatedLocalTime.Month, designatedLocalTime.Day, 0, 0, 0, DateTimeKind.Unspecified);
                    to = from + new TimeSpan(1, 0, 0, 0);

                    break;
            }

            if (sortResult && from > to)
            {
                DateTime tmp = from;
                from = to;
                to = tmp;
            }

            // The local midnights are kept as unspecified wall-clock times in the reporting zone
            // for the final conversion below.
            from = DateTime.SpecifyKind(from, DateTimeKind.Unspecified);
            to = DateTime.SpecifyKind(to, DateTimeKind.Unspecified);

            // Result is either UTC or the server's own zone, chosen by returnUTC.
            fromDate = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(from, forTimeZone.Id, returnUTC ? "UTC" : TimeZoneInfo.Local.Id);
            toDate = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(to, forTimeZone.Id, returnUTC ? "UTC" : TimeZoneInfo.Local.Id);

        }
    }
}
