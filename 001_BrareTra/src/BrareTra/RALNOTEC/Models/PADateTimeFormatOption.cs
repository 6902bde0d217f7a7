namespace BrareTra.RALNOTEC.Models
{
    public enum PADateTimeFormatOption
    {
        Both = 0,
        TimeOnly,
        DateOnly,
        HoursOnly
    }
}
