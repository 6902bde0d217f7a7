using System;

namespace BrareTra.RALNOTEC.Base
{
	/// <summary>
	/// The dates the rules count from.
	/// </summary>
	public static class APDateTime
	{
		/// <summary>
		/// Today's date, at midnight local time.
		/// </summary>
		public static DateTime CreateToday()
		{
			return DateTime.Today;
		}
	}
}
