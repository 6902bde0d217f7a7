/*
 * Whether a quarterly date falls at a quarter's start or its end.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PADateTimeQuarterlyType
    {
        Start = 0,
        End
    }
}
