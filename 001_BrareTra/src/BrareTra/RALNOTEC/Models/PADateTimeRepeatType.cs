using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Resources.User;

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
