using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Moves a stored UTC time to a local one by an offset in minutes.
    /// </summary>
    public static class DateTimeUtility
    {
        public static DateTime UTCToLocalTime(DateTime utcTime, int utcOffsetMinutes)
        {
            return DateTime.SpecifyKind(utcTime.AddMinutes(utcOffsetMinutes), DateTimeKind.Local);
        }
    }

    /// <summary>
    /// Shows a stored (UTC) time in the time zone of a user's date and time preference.
    /// </summary>
    public static class PASettingsUtility
    {
        /// <summary>
        /// Without a preference or a zone name the time is given back as it is.
        /// </summary>
        public static DateTime TransformToClientDateTimePreference(DateTimePreference preference, DateTime value)
        {
            if (preference == null || string.IsNullOrEmpty(preference.TimeZoneName))
                return value;
            var zone = TimeZoneInfo.FindSystemTimeZoneById(preference.TimeZoneName);
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(value, DateTimeKind.Utc), zone);
        }
    }
}
