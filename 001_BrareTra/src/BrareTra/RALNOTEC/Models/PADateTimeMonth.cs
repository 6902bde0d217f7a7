/*
 * Months numbered from January = 1, matching calendar month numbers 1 to 12.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PADateTimeMonth
    {
        January = 1,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }
}
