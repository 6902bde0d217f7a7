using System;
using System.Globalization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Common.Resources
{
    /// <summary>
    /// Shows a time as the settings screens preview it.
    /// </summary>
    public static class ViewModelConfigurationResource
    {
        /// <summary>
        /// The time in the named zone (the server's own without a name): the long date with the time
        /// on a 24-hour clock (LongDate24Hour) or a 12-hour one (LongDate12Hour), else the full pattern.
        /// </summary>
        public static string GetDateTimeDisplayFormat(string timeZoneName, DateTime date, PADateTimeFormatOption option)
        {
            var zone = string.IsNullOrEmpty(timeZoneName) ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(timeZoneName);
            var format = CultureInfo.CurrentCulture.DateTimeFormat;
            string pattern = option == PADateTimeFormatOption.LongDate24Hour ? format.LongDatePattern + " HH:mm:ss"
                : option == PADateTimeFormatOption.LongDate12Hour ? format.LongDatePattern + " h:mm:ss tt" : format.FullDateTimePattern;
            return TimeZoneInfo.ConvertTime(date, zone).ToString(pattern);
        }
    }
}
