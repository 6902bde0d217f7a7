namespace BrareTra.RALNOTEC.Models
{
    public enum PADateTimeFormatOption
    {
        Both = 0,
        TimeOnly,
        DateOnly,
        HoursOnly,
        /// <summary>The short pattern (DateTimePreference.ShortDateFormat, ShortTimeFormat).</summary>
        Short,
        /// <summary>The long date with the time on a 12- or a 24-hour clock.</summary>
        LongDate12Hour,
        LongDate24Hour
    }
}
