/*
 * How often something repeats: never, daily through yearly, hourly, or every x minutes or days.
 */
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    public enum PADateTimeRepeatType
    {
        Never = 0,
        Daily,
        Weekly,
        Monthly,
        Quarterly,
        Yearly,
        Hourly,
        xMinutes,
        xDays
    }
}
