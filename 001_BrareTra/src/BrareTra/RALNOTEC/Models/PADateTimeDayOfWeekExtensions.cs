/*
 * Converts a PADateTimeDayOfWeek flags value to and from lists, either of single
 * PADateTimeDayOfWeek days or of System.DayOfWeek values. Splitting a combined value with FromFlag
 * and OR-ing the parts back with ToFlag gives back the same seven day bits. Both splitting methods
 * list days Monday first through Sunday, whatever order the bits were set in.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Models
{
    // Flags extensions on PADateTimeDayOfWeek

    public static class PADateTimeDayOfWeekExtensions
    {
        /// <summary>
        /// A combined Monday|Friday value returns [Monday, Friday]; bits outside the seven tested
        /// days are not listed.
        /// </summary>
        public static List<PADateTimeDayOfWeek> FromFlag(this PADateTimeDayOfWeek flag)
        {
            var list = new List<PADateTimeDayOfWeek>();

            if (flag.HasFlag(PADateTimeDayOfWeek.Monday)) { list.Add(PADateTimeDayOfWeek.Monday); }
            if (flag.HasFlag(PADateTimeDayOfWeek.Tuesday)) { list.Add(PADateTimeDayOfWeek.Tuesday); }
            if (flag.HasFlag(PADateTimeDayOfWeek.Wednesday)) { list.Add(PADateTimeDayOfWeek.Wednesday); }
            if (flag.HasFlag(PADateTimeDayOfWeek.Thursday)) { list.Add(PADateTimeDayOfWeek.Thursday); }
            if (flag.HasFlag(PADateTimeDayOfWeek.Friday)) { list.Add(PADateTimeDayOfWeek.Friday); }
            if (flag.HasFlag(PADateTimeDayOfWeek.Saturday)) { list.Add(PADateTimeDayOfWeek.Saturday); }
            if (flag.HasFlag(PADateTimeDayOfWeek.Sunday)) { list.Add(PADateTimeDayOfWeek.Sunday); }

            return list;
        }

        public static PADateTimeDayOfWeek ToFlag(this List<PADateTimeDayOfWeek> list)
        {
            // new PADateTimeDayOfWeek() is the zero value, so an empty list returns no days set,
            // and repeated days in the list OR in without changing the result.
            PADateTimeDayOfWeek result = new PADateTimeDayOfWeek();

            foreach (PADateTimeDayOfWeek dow in list)
            {
                result |= dow;
            }

            return result;
        }

        /// <summary>
        /// Maps each set day to the framework's DayOfWeek in Monday-first order, not in the
        /// Sunday-first numbering of DayOfWeek itself.
        /// </summary>
        public static List<DayOfWeek> ToDaysOfWeek(this PADateTimeDayOfWeek source)
        {
            var list = new List<DayOfWeek>();

            if (source.HasFlag(PADateTimeDayOfWeek.Monday))    list.Add(DayOfWeek.Monday);
            if (source.HasFlag(PADateTimeDayOfWeek.Tuesday))   list.Add(DayOfWeek.Tuesday);
            if (source.HasFlag(PADateTimeDayOfWeek.Wednesday)) list.Add(DayOfWeek.Wednesday);
            if (source.HasFlag(PADateTimeDayOfWeek.Thursday))  list.Add(DayOfWeek.Thursday);
            if (source.HasFlag(PADateTimeDayOfWeek.Friday))    list.Add(DayOfWeek.Friday);
            if (source.HasFlag(PADateTimeDayOfWeek.Saturday))  list.Add(DayOfWeek.Saturday);
            if (source.HasFlag(PADateTimeDayOfWeek.Sunday))    list.Add(DayOfWeek.Sunday);

            return list;
        }
    }
}
