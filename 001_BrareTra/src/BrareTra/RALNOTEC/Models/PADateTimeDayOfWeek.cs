/*
 * Weekday bit flags, one per day, that combine into any set of days: Monday | Friday is 0x11, and
 * zero means no day.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    [Flags]
    public enum PADateTimeDayOfWeek
    {
        None = 0x00,
        Monday = 0x01,
        Tuesday = 0x02,
        Wednesday = 0x04,
        Thursday = 0x08,
        Friday = 0x10,
        Saturday = 0x20,
        Sunday = 0x40,
        All = 0x7F //Monday + Tuesday + Wednesday + Thursday + Friday + Saturday + Sunday,
    }
}
