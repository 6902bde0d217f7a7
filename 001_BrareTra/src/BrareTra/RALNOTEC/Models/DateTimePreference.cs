using System;
using System.Globalization;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A class intended to store user date and time preferences, based on their cookie. This will 
    /// provide app-wide date/time formatting based on user preference, as well as timezone shifts.
    /// </summary>
    [Serializable]
    public class DateTimePreference
    {
        private string _DateFormat;
        private string _TimeFormat;
        private string _TimeZoneName;
        /// <summary>
        /// Filled lazily from TimeZoneName on first use; setting TimeZoneName afterwards clears it,
        /// so the new zone is looked up on next use.
        /// </summary>
        private TimeZoneInfo _TimeZone;
        
        private static DateTimePreference _Default;
        

        /// <summary>
        /// Specifies date format. Must be valid .NET DateTime formatter to be successfully parsed. This
        /// class makes no assumptions or corrections about the format, because it assumes that whatever
        /// format was stored here was based one of the built-in date format menus in the cookie dialog.
        /// </summary>
        public string DateFormat
        {
            get
            {
                return _DateFormat;
            }
            set
            {
                _DateFormat = value;
            }
        }

        /// <summary>
        /// Specifies time format. Must be valid .NET DateTime formatter to be successfully parsed. This
        /// class makes no assumptions or corrections about the format, because it assumes that whatever
        /// format was stored here was based one of the built-in date format menus in the cookie dialog.
        /// </summary>
        public string TimeFormat
        {
            get
            {
                return _TimeFormat;
            }
            set
            {
                _TimeFormat = value;
            }
        }

        /// <summary>
        /// Specifies preferred timezone. Must be the required friendly name string for a .NET timezone
        /// (ie Eastern Standard Time)
        /// </summary>
        public string TimeZoneName
        {
            get
            {
                return _TimeZoneName;
            }
            set
            {
                _TimeZoneName = value;
                _TimeZone = null;
            }
        }

        /// <summary>
        /// Brief-cut method for getting the combined date/time formatter. Assumes a space between the
        /// date portion and the time poriton of the string
        /// </summary>
        public string DateTimeFormat
        {
            get
            {
                // With DateFormat "MM/dd/yyyy" and TimeFormat "HH:mm" this yields "MM/dd/yyyy
                // HH:mm", so both parts must be set or a stray space ends up in the pattern.
                return this._DateFormat + " " + this._TimeFormat;
            }
        }
        
        /// <summary>
        /// Converts a date from the universal time (UTC) to the timezone currently specified in this object
        /// </summary>
        /// <param name="toConvert"></param>
        /// <returns></returns>
        public DateTime FromUniversalTime(DateTime toConvert)
        {
            // The Kind is forced to Utc so that ConvertTime treats the value as UTC whatever Kind
            // it arrived with; a Local value would otherwise be shifted from the server's zone
            // instead.
            return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(toConvert, DateTimeKind.Utc), TimeZone);
        }
       
        /// <summary>
        /// Converts a date from the current timezone specific in this object into a UTC object
        /// </summary>
        /// <param name="toConvert"></param>
        /// <returns></returns>
        public DateTime ToUniversalTime(DateTime toConvert)
        {
            // The Kind is forced to Unspecified because ConvertTime with an explicit source zone
            // throws when a Local or Utc Kind does not match that zone.
            return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(toConvert, DateTimeKind.Unspecified), TimeZone, TimeZoneInfo.Utc);

            
        }

        /// <summary>
        /// Fetches the timezone object that corresponds to the timezone currently saved in this object.
        /// </summary>
        public TimeZoneInfo TimeZone
        {
            get
            {
                if (_TimeZone == null)
                {
                    // FindSystemTimeZoneById throws when TimeZoneName is null or names no zone on
                    // this machine, so every conversion and format that goes through TimeZone
                    // fails the same way.
                    _TimeZone = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneName);
                }

                return _TimeZone;
            }
        }

        /// <summary>
        /// The short date and time patterns: the user's formats, else the culture's short patterns.
        /// </summary>
        public string ShortDateFormat { get { return _DateFormat ?? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; } }
        public string ShortTimeFormat { get { return _TimeFormat ?? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern; } }

        /// <summary>
        /// The date alone (Short: in the short pattern) or the time alone.
        /// </summary>
        public string FormatDate(DateTime toFormat, PADateTimeFormatOption formatOption)
        {
            return formatOption == PADateTimeFormatOption.Short ? toFormat.ToString(ShortDateFormat) : Format(toFormat, PADateTimeFormatOption.DateOnly);
        }

        public string FormatTime(DateTime toFormat, PADateTimeFormatOption formatOption)
        {
            return formatOption == PADateTimeFormatOption.Short ? toFormat.ToString(ShortTimeFormat) : Format(toFormat, PADateTimeFormatOption.TimeOnly);
        }

        /// <summary>
        /// Formats a datetime to a string using this object's environment. Defaults to creating both
        /// a date and time. 
        /// </summary>
        /// <param name="toFormat">DateTime object to create string with</param>
        /// <param name="formatOption">Whether time, date, or both should be made</param>
        /// <returns>The format string</returns>
        public string Format(DateTime toFormat, PADateTimeFormatOption formatOption = PADateTimeFormatOption.Both)
        {
            switch (formatOption)
            {
                // Any option value outside the three listed falls through to the combined date and
                // time format.
                default:
                case PADateTimeFormatOption.Both:
                    return toFormat.ToString(this.DateTimeFormat);
                case PADateTimeFormatOption.DateOnly:
                    return toFormat.ToString(this.DateFormat);
                case PADateTimeFormatOption.TimeOnly:
                    return toFormat.ToString(this.TimeFormat);
            }
        }

        /// <summary>
        /// Converts the given DateTime (assumed to be in this object's timezone) to UTC, converts that to a 
        /// string, and then returns it. Should only be used to serialize a given object for transport over 
        /// the wire; Don't use this to display dates to the user.
        /// </summary>
        /// <param name="toConvert">Object to convert to UTC</param>
        /// <param name="formatOption">Whether or not to output a date and time, or just one or the other</param>
        /// <returns></returns>
        public string FormatToUniversalTime(DateTime toConvert, PADateTimeFormatOption formatOption = PADateTimeFormatOption.Both)
        {
            // The value is first shifted from this object's zone to UTC and then formatted with
            // the user's own patterns, not an invariant format.
            return Format(ToUniversalTime(toConvert), formatOption);
        }

        /// <summary>
        /// Converts a DateTime object retrieved from the database into a string adjusted for application preferences
        /// </summary>
        /// <param name="toConvert">The date or dateTime object to be converted</param>
        /// <param name="formatOption">Whether or not to output a date and time, or just one or the other</param>
        /// <returns></returns>
        public string FormatFromUniversalTime(DateTime toConvert, PADateTimeFormatOption formatOption = PADateTimeFormatOption.Both)
        {
            return Format(FromUniversalTime(toConvert), formatOption);
        }

        /// <summary>
        /// Attempts to parse date time based on current environment
        /// </summary>
        /// <param name="toParse">the string to parse</param>
        /// <param name="parsed"></param>
        /// <returns></returns>
        public bool TryParseDateTime(string toParse, out DateTime parsed)
        {
            return TryParseDateTime(toParse, null, out parsed);

        }

        /// <summary>
        /// Attempts to parse date time based on current environment
        /// </summary>
        /// <param name="toParse">the string to parse</param>
        /// <param name="culture">The culture provider which contains information about the original date time format</param>
        /// <param name="parsed"></param>
        /// <returns></returns>
        public bool TryParseDateTime(string toParse, System.Globalization.CultureInfo culture, out DateTime parsed)
        {
            if (culture == null)
            {
                // The input has to match one of the three exact patterns; with no culture given,
                // an invariant-style DateTimeFormatInfo is used, and AssumeUniversal treats the
                // text as UTC.
                return DateTime.TryParseExact(toParse, new string[] { DateFormat, TimeFormat, DateTimeFormat },
                    new System.Globalization.DateTimeFormatInfo(), System.Globalization.DateTimeStyles.AssumeUniversal,
                    out parsed);
            } 
            else {
                // With a culture given, parsing is free-form for that culture, and text with no
                // zone marker is taken as server local time, unlike the exact branch above.
                return DateTime.TryParse(toParse, culture, System.Globalization.DateTimeStyles.AssumeLocal, out parsed);
            }
        }



        /// <summary>
        /// Test whether or not a time format is valid by attempting to use it to format the current DateTime
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public bool IsValidTimeFormat(string format)
        {
            try
            {
                // Only patterns that throw when formatting are rejected; most arbitrary text
                // formats without error and is accepted.
                DateTime.Now.ToString(format);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Test whether or not a Date format is valid by attempting to use it to format the current DateTime
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public bool IsValidDateFormat(string format)
        {
            try
            {
                DateTime.Now.ToString(format);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Test whether or not a date time format is valid by attempting to use it to format the current DateTime
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public bool IsValidDateTimeFormat(string format)
        {
            try
            {
                DateTime.Now.ToString(format);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }
    }
}
