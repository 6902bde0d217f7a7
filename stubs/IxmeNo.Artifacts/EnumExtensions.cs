// Stand-in for the enum extension of the IxmeNo.Artifacts library (not served) that the day-of-week
// rule condition calls: an enum value written as its number.
using System;

namespace IxmeNo.Artifacts.Extensions
{
	public static class EnumExtensions
	{
		/// <summary>
		/// The value's number as text, e.g. DayOfWeek.Tuesday gives "2".
		/// </summary>
		public static string ToEnumValueString(this Enum value)
		{
			return Convert.ToInt64(value).ToString();
		}
	}
}
