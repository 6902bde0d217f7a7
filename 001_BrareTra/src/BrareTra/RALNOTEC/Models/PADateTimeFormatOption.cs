namespace BrareTra.RALNOTEC.Models
{
    public enum PADateTimeFormatOption
    {
        Both = 0,
        TimeOnly,
        DateOnly,
        HoursOnly,
        /// <summary>The short pattern (DateTimePreference.ShortDateFormat, ShortTimeFormat).</summary>
        Short
    }
}
