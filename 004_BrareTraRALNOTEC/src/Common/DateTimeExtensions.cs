/*
 * Groups extension methods on DateTime that take a start time plus schedule fields and return a
 * DateTime, alongside setters that each take one component value. The class keeps one piece of
 * shared state, SqlSafeMinDateTime, fixed by the static constructor. DateTime is a value type, so
 * each method gets a copy of its receiver and hands back its answer as a new value.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Common
{
  public static class DateTimeExtensions
    {
        /// <summary>
        /// Static and read-only, so it can be assigned only in the static constructor below and
        /// holds the same value for every caller after that.
        /// </summary>
        public static readonly DateTime SqlSafeMinDateTime;

        public static DateTime NextDateDaysOffset(this DateTime startTime, int days, int hours, int minutes)
        {
            return DateTime.MinValue;
        }

        public static DateTime NextDateMinutelyOffset(this DateTime startTime, int minutes)
        {
            return DateTime.MinValue;
        }

        public static DateTime NextDateHourlyOffset(this DateTime startTime, int minute, int second)
        {
            return DateTime.MinValue;
        }

        public static DateTime NextDateDailyOffset(this DateTime startTime, int hour, int minute, int second)
        {
            return DateTime.MinValue;
        }

        public static DateTime NextDateQuarterlyOffset(this DateTime startTime,
            PADateTimeQuarterlyType quarterlyType,
            int hour, int minute, int second)
        {
            return DateTime.MinValue;
        }

        public static DateTime NextDateMonthlyOffset(this DateTime startTime,
            int day,
            int hour,
            int minute,
            int second)
        {
            return DateTime.MinValue;
        }

        /// <summary>
        /// Unlike the other Next methods, this one accepts several days at once, as a List of
        /// DayOfWeek values.
        /// </summary>
        public static DateTime NextDateWeeklyOffset(this DateTime startTime, List<DayOfWeek> days, int hour,
            int minute,
            int second)
        {
            return DateTime.MinValue;
        }

        public static DateTime NextDateYearlyOffset(this DateTime startTime, int month, int day, int hour, int minute,
            int second)
        {
            return DateTime.MinValue;
        }

        public static DateTime SetDay(this DateTime dateTime, int value)
        {
            return DateTime.MinValue;
        }

        public static DateTime SetDayEnd(this DateTime dateTime)
        {
            return DateTime.MinValue;
        }

        public static DateTime SetDayStart(this DateTime dateTime)
        {
            return DateTime.MinValue;
        }

        public static DateTime SetHour(this DateTime dateTime, int value)
        {
            return DateTime.MinValue;
        }

        public static DateTime SetMillisecond(this DateTime dateTime, int value)
        {
            return DateTime.MinValue;
        }

        public static DateTime SetMinute(this DateTime dateTime, int value)
        {
            return DateTime.MinValue;
        }

        public static DateTime SetMonth(this DateTime dateTime, int value)
        {
            return DateTime.MinValue;
        }

        public static DateTime SetSecond(this DateTime dateTime, int value)
        {
            return DateTime.MinValue;
        }

        /// <summary>
        /// The runtime runs this constructor once, before the first access to any static member, so
        /// SqlSafeMinDateTime is set before anything can read it.
        /// </summary>
        static DateTimeExtensions()
        {
        // Midnight on 1 January 1800; this constructor gives the value DateTimeKind.Unspecified.
        SqlSafeMinDateTime = new DateTime(1800, 1, 1, 0, 0, 0);
        }
    }
}
