/*
 * Morning or afternoon half of a 12-hour clock time.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PADateTimeMeridiam
    {
        AM = 0,
        PM
    }
}
