using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.Models
{
	/// <summary>
	/// The schedule's Repeat* numbers as the schedule forms read and write them (BaseScheduleMapper):
	/// the day and month, the days of the week one by one, the hour on a 12-hour clock with its
	/// meridiem. No column stores them.
	/// </summary>
	public partial class PATaskSchedule
	{
		[NotMapped]
		public int DayAsDate { get { return RepeatDay; } set { RepeatDay = value; } }

		[NotMapped]
		public PADateTimeMonth Month { get { return (PADateTimeMonth)RepeatMonth; } set { RepeatMonth = (int)value; } }

		[NotMapped]
		public List<PADateTimeDayOfWeek> DaysOfWeek
		{
			get { return Enum.GetValues(typeof(PADateTimeDayOfWeek)).Cast<PADateTimeDayOfWeek>().Where(day => day != PADateTimeDayOfWeek.None && (RepeatDayOfWeek & day) == day && ((int)day & ((int)day - 1)) == 0).ToList(); }
			set { RepeatDayOfWeek = (value ?? new List<PADateTimeDayOfWeek>()).Aggregate(PADateTimeDayOfWeek.None, (all, day) => all | day); }
		}

		/// <summary>1 to 12; the meridiem (Meridiam) keeps the half of the day.</summary>
		[NotMapped]
		public int Hour
		{
			get { return RepeatHour % 12 == 0 ? 12 : RepeatHour % 12; }
			set { RepeatHour = value % 12 + (RepeatHour >= 12 ? 12 : 0); }
		}

		[NotMapped]
		public PADateTimeMeridiam Meridiam
		{
			get { return RepeatHour >= 12 ? PADateTimeMeridiam.PM : PADateTimeMeridiam.AM; }
			set { RepeatHour = RepeatHour % 12 + (value == PADateTimeMeridiam.PM ? 12 : 0); }
		}

		[NotMapped]
		public int Minute { get { return RepeatMinute; } set { RepeatMinute = value; } }

		[NotMapped]
		public int Second { get { return RepeatSecond; } set { RepeatSecond = value; } }

		[NotMapped]
		public PADateTimeQuarterlyType QuaterlyType { get { return QuarterlyType; } set { QuarterlyType = value; } }

		/// <summary>
		/// The first moment after the given one that fits the schedule: its time of day (RepeatHour,
		/// RepeatMinute, RepeatSecond), and its week days, day of month, quarter or date where its type
		/// has one (DateTimeExtensions' NextDate*Offset); xMinutes and xDays keep their interval; null
		/// for a schedule that does not repeat.
		/// </summary>
		public DateTime? NextRunAfter(DateTime after)
		{
			Func<DateTime, DateTime> next;
			DateTime from = after.AddDays(-1);
			switch (RepeatType)
			{
				case PADateTimeRepeatType.Hourly: from = after.AddHours(-1); next = t => t.NextDateHourlyOffset(RepeatMinute, RepeatSecond); break;
				case PADateTimeRepeatType.Daily: next = t => t.NextDateDailyOffset(RepeatHour, RepeatMinute, RepeatSecond); break;
				case PADateTimeRepeatType.Weekly: next = t => t.NextDateWeeklyOffset(RepeatDayOfWeek.ToDaysOfWeek(), RepeatHour, RepeatMinute, RepeatSecond); break;
				case PADateTimeRepeatType.Monthly: from = after.AddMonths(-1); next = t => t.NextDateMonthlyOffset(RepeatDay, RepeatHour, RepeatMinute, RepeatSecond); break;
				case PADateTimeRepeatType.Quarterly: from = after.AddMonths(-1); next = t => t.NextDateQuarterlyOffset(QuarterlyType, RepeatHour, RepeatMinute, RepeatSecond); break;
				case PADateTimeRepeatType.Yearly: from = after; next = t => t.NextDateYearlyOffset(Math.Max(1, Math.Min(RepeatMonth, 12)), RepeatDay, RepeatHour, RepeatMinute, RepeatSecond); break;
				case PADateTimeRepeatType.xMinutes: return after.AddMinutes(Math.Max(1, RepeatMinute));
				case PADateTimeRepeatType.xDays: return after.AddDays(Math.Max(1, RepeatDay));
				default: return null;
			}
			// Each NextDate*Offset gives a moment after its start (Yearly: from its start's day on), so
			// one step back finds a moment still ahead today (this hour, this month), else one from now.
			var run = next(from);
			return run > after ? run : next(RepeatType == PADateTimeRepeatType.Yearly ? after.AddDays(1) : after);
		}
	}
}
