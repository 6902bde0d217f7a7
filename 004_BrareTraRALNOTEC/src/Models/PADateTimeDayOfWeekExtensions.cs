/*
 * Converts between PADateTimeDayOfWeek flag values, lists of single members and .NET DayOfWeek
 * values. FromFlag checks each member returned by PADateTimeDayOfWeek.None.Inflect() against the
 * flag, and ToFlag ORs a list back into one value. ToDaysOfWeek builds on FromFlag and maps each
 * member it finds to one or more .NET days.
 */
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    public static class PADateTimeDayOfWeekExtensions
    {
        //============================================================
        /// <summary>
        /// Converts the <see cref="PADateTimeDayOfWeek"/> flags into
        /// a list of <see cref="PADateTimeDayOfWeek"/> enumeration objects.
        /// </summary>
        //============================================================
        public static List<PADateTimeDayOfWeek> FromFlag(this PADateTimeDayOfWeek flag)
        {
            List<PADateTimeDayOfWeek> outList = new List<PADateTimeDayOfWeek>();
            // Enum.HasFlag is true when every bit of the member is set in flag, so a combined
            // member is kept only if all its bits are present. The output order follows Inflect.
            foreach (var days in PADateTimeDayOfWeek.None.Inflect())
            {
                if (flag.HasFlag(days))
                {
                    outList.Add(days);
                }
            }

            return outList;
        }

        //============================================================
        /// <summary>
        /// Converts a list of <see cref="PADateTimeDayOfWeek"/> into
        /// a flag of <see cref="PADateTimeDayOfWeek"/> enumeration value.
        /// </summary>
        //============================================================
        public static PADateTimeDayOfWeek ToFlag(this List<PADateTimeDayOfWeek> list)
        {
            // Starting from None means an empty list returns None.
            var flag = PADateTimeDayOfWeek.None;
            foreach (var day in list)
            {
                // A day whose bits are already all set is skipped; OR-ing it again would leave the
                // value unchanged, so the check does not alter the result.
                if (!flag.HasFlag(day))
                {
                    flag = flag | day;
                }
            }

            return flag;
        }

        //============================================================
        // PADATETIMEDAYOFWEEK.TODAYSOFWEEK
        /// <summary>
        /// Converts <see cref="PADateTimeDayOfWeek"/> flags into .NET
        /// <see cref="DayOfWeek"/> flags.
        /// </summary>
        //============================================================
        public static List<DayOfWeek> ToDaysOfWeek(this PADateTimeDayOfWeek source)
        {
            // Every member found in the flag is mapped separately and appended in the order
            // FromFlag returns them.
            var enumVals = source.FromFlag();
            var days = new List<DayOfWeek>();

            // Convert to normal .NET days of week
            foreach (var day in enumVals)
            {
                switch (day)
                {
                    // AllDays expands to all seven days, Sunday through Saturday.
                    case PADateTimeDayOfWeek.AllDays:
                        {
                            days.Add(DayOfWeek.Sunday);
                            days.Add(DayOfWeek.Monday);
                            days.Add(DayOfWeek.Tuesday);
                            days.Add(DayOfWeek.Wednesday);
                            days.Add(DayOfWeek.Thursday);
                            days.Add(DayOfWeek.Friday);
                            days.Add(DayOfWeek.Saturday);
                            break;
                        }
                    case PADateTimeDayOfWeek.Weekdays:
                        {
                            days.Add(DayOfWeek.Monday);
                            days.Add(DayOfWeek.Tuesday);
                            days.Add(DayOfWeek.Wednesday);
                            days.Add(DayOfWeek.Thursday);
                            days.Add(DayOfWeek.Friday);
                            break;
                        }
                    default:
                        {
                            // Single days match the .NET day of the same name
                            DayOfWeek dotNetDay;
                            // Enum.TryParse matches by member name, not number, and is
                            // case-sensitive by default. For example, Monday becomes
                            // DayOfWeek.Monday whatever its numeric value here, and a name with no
                            // DayOfWeek match adds nothing.
                            if (Enum.TryParse(day.ToString(), out dotNetDay))
                            {
                                days.Add(dotNetDay);
                            }
                            break;
                        }
                }
            }

            return days;
        }
    }
}
