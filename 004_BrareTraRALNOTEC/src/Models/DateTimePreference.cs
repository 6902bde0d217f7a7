/*
 * Holds a user's date format, time format and time zone, looks the zone up once and reuses it, and
 * converts times between UTC and that zone before formatting them.
 */
using System;
using System.Globalization;

namespace BrareTra.RALNOTEC.Models
{
	[Serializable]
	public partial class DateTimePreference
	{
		/// <summary>
		/// Cached on first read of TimeZone; changing TimeZoneName afterwards clears it.
		/// </summary>
		private TimeZoneInfo timeZone;

		private string timeZoneName;

		public string DateFormat { get; set; }

		public string TimeFormat { get; set; }

		/// <summary>
		/// Clearing the cached zone makes the next TimeZone read look up the new name.
		/// </summary>
		public string TimeZoneName { get { return this.timeZoneName; } set { this.timeZoneName = value; this.timeZone = null; } }

		public string DateTimeFormat
		{
			get
			{
				// Joins with one space, so "dd/MM/yyyy" and "HH:mm" give "dd/MM/yyyy HH:mm".
				return string.Format("{0} {1}", this.DateFormat, this.TimeFormat);
			}
		}

		public DateTime FromUniversalTime(DateTime toConvert)
		{
			return TimeZoneInfo.ConvertTimeFromUtc(toConvert, this.TimeZone);
		}

		public DateTime ToUniversalTime(DateTime toConvert)
		{
			bool flag = toConvert.Kind == DateTimeKind.Unspecified;
			DateTime result;
			// A value with no kind is taken as wall-clock time in the preferred zone, shifted to
			// the machine's local zone, then to UTC; Utc or Local values convert from their own
			// kind.
			if (flag)
			{
				toConvert = TimeZoneInfo.ConvertTime(toConvert, this.TimeZone, TimeZoneInfo.Local);
				result = TimeZoneInfo.ConvertTimeToUtc(toConvert, TimeZoneInfo.Local);
			}
			else
			{
				result = TimeZoneInfo.ConvertTimeToUtc(toConvert);
			}
			return result;
		}

		public TimeZoneInfo TimeZone
		{
			get
			{
				bool flag = this.timeZone == null;
				if (flag)
				{
					// A null or empty name falls back to the machine's local zone; an unknown id
					// makes FindSystemTimeZoneById throw.
					this.timeZone = string.IsNullOrEmpty(this.TimeZoneName) ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(this.TimeZoneName);
				}
				return this.timeZone;
			}
		}

		public string Format(DateTime toFormat, PADateTimeFormatOption formatOption = PADateTimeFormatOption.Both)
		{
			return toFormat.ToString(this.GetFormatString(formatOption));
		}

		public string FormatToUniversalTime(DateTime toConvert, PADateTimeFormatOption formatOption = PADateTimeFormatOption.Both)
		{
			return this.ToUniversalTime(toConvert).ToString(this.GetFormatString(formatOption));
		}

		public string FormatFromUniversalTime(DateTime toConvert, PADateTimeFormatOption formatOption = PADateTimeFormatOption.Both)
		{
			return this.FromUniversalTime(toConvert).ToString(this.GetFormatString(formatOption));
		}

		public bool TryParseDateTime(string toParse, out DateTime parsed)
		{
			return DateTime.TryParse(toParse, out parsed);
		}

		public bool TryParseDateTime(string toParse, CultureInfo culture, out DateTime parsed)
		{
			return DateTime.TryParse(toParse, culture, DateTimeStyles.None, out parsed);
		}

		public bool IsValidTimeFormat(string format)
		{
			// A pattern counts as valid when rendering changes the text, e.g. "HH:mm" gives
			// "00:00"; a pattern echoed back unchanged is rejected.
			return DateTime.MinValue.ToString(format) != format;
		}

		public bool IsValidDateFormat(string format)
		{
			return DateTime.MinValue.ToString(format) != format;
		}

		public bool IsValidDateTimeFormat(string format)
		{
			return true;
		}
	}
}
