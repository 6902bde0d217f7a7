using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;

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
	}
}
