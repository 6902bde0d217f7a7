using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Settings settings.
    /// </summary>
    public class GeneralSettings : SettingsBlob<GeneralSettings>
    {
        /// <summary>
        /// Whether only the listed applications are tracked (the Application page sets it; on by default)
        /// </summary>
        public bool AppTrackOnly { get; set; } = true;
        /// <summary>
        /// DEPRECATED
        /// </summary>
        public PACustomFieldSearchDefault CustomFieldSearchDefault { get; set; }
        /// <summary>
        /// The date the system was last exported.
        /// </summary>
        public DateTime? DateLastExport { get; set; }
        /// <summary>
        /// Stored in PHP date format like the time format, and Validate only accepts it when it is
        /// in SupportedDateFormats.
        /// </summary>
        public string DefaultDateFormat { get; set; }
        /// <summary>
        /// The default time format. For backwards compatibility, this is stored as PHP format, not .NET format.
        /// See http://php.net/manual/en/function.date.php to view supported format characters
        /// </summary>
        /// <value>Example - G:i is (24-hour format of an hour without leading zeros) : (Minutes without leading zeros)
        /// </value>
        public string DefaultTimeFormat { get; set; }
        /// <summary>
        /// Gets or sets zoneinfo timezone name.
        /// </summary>
        /// <value>The default timezone.</value>
        /// <example>Example - America/Los_Angeles</example>
        public string DefaultTimeZoneName { get; set; }
        /// <summary>
        /// The virtual printer filter (here for convenience, here but not used)
        /// </summary>
        public string VirtualPrinterFilter { get; set; }
        /// <summary>
        /// Integer 0-9 for num decimals
        /// Used in Classic Report only
        /// </summary>
        /// <summary>The currency format of the reports' costs, with the system's decimal places (e.g. "C2").</summary>
        public string CostFormat
        {
            get { return "C" + NumberDecimalPlaces; }
        }

        public short NumberDecimalPlaces { get; set; }
        /// <summary>
        /// No range or value check is done on this option in Validate, so any stored value passes.
        /// </summary>
        public PAPercentageModifierOption PercentageModifierOption { get; set; }
/// <summary>
/// Getter only, so the value can only be set inside this class and is never changed through a
/// settings update.
/// </summary>
public CultureInfo SystemCulture { get; }
        /// <summary>
        /// The date formats that the system knows about. This is a PHP compatible
        /// list of Date Formats.
        /// </summary>
        /// <value>The supported date formats.</value>
        /// <seealso cref="http://php.net/manual/en/function.date.php">Used for formatting times properly.</seealso>
        public static List<string> SupportedDateFormats { get; } = new List<string> { "M/d/yyyy", "d/M/yyyy", "yyyy-M-d", "yyyy/M/d", "M/yyyy", "yyyy/M" };
/// <summary>
/// The time formats that the system knows about. This is a PHP compatible
/// list of Time Formats.
/// </summary>
/// <value>The supported time formats.</value>
/// <seealso cref="http://php.net/manual/en/function.date.php">Used for formatting times properly.</seealso>
        public static List<string> SupportedTimeFormats { get; } = new List<string> { "hh:mm", "HH:mm", "hh:mm:ss", "HH:mm:ss", "hh:mm:ss tt", "hh:mm tt", "HH:mm:ss zz", "HH:mm:ss z", "HH:mm:ss.fff" };
        /// <summary>
        /// Common localeids for easy view
        /// </summary>
        public int SystemLocaleId { get; set; }

        /// <summary>
        /// Validates current settings to see if they are in a valid state.
        /// </summary>
        public override ValidateResult Validate()
        {
            // A fresh result is built on every call, so errors from an earlier validation never
            // carry over.
            ValidateResult ret = new ValidateResult();

            // Every check runs and all errors are gathered in one pass instead of stopping at the
            // first.

            // Null, empty or whitespace formats fail here as well as formats missing from the
            // supported list, which is why the message covers both cases.
            if (!IsSupportedDateFormat(DefaultDateFormat))
            {
                ret.AddError("GeneralSettings.Validate: Invalid Date Format or Not Specified");
            }

            if (!IsSupportedTimeFormat(DefaultTimeFormat))
            {
                ret.AddError("GeneralSettings.Validate: Invalid Time Format or Not Specified");
            }

            // Only presence is checked; the name is not tested against a time zone database, so
            // any non-blank text passes.
            if (string.IsNullOrWhiteSpace(DefaultTimeZoneName))
            {
                ret.AddError("GeneralSettings.Validate: Invalid TimeZone");
            }


            return ret;
        }

        /// <summary>
        /// Checks whether the given date format is specified and supported.
        /// </summary>
        private bool IsSupportedDateFormat(string format)
        {
            // The whitespace test runs first, so a null format never reaches Contains. The list
            // match is exact and case-sensitive, so surrounding spaces make a format unsupported.
            return !string.IsNullOrWhiteSpace(format) && SupportedDateFormats.Contains(format);
        }

        /// <summary>
        /// Checks whether the given time format is specified and supported.
        /// </summary>
        private bool IsSupportedTimeFormat(string format)
        {
            return !string.IsNullOrWhiteSpace(format) && SupportedTimeFormats.Contains(format);
        }

        /// <summary>The server of the mobile print API whose spoolers a mobile queue server's queues print to.</summary>
        public string LegacyMobileAppApiServerName { get; set; }

        /// <summary>Whether a spool printer's state is read afresh before it is listed (null: yes).</summary>
        public bool? SpoolRefreshPrinter { get; set; }

        /// <summary>The key of the address completion service the queue forms use.</summary>
        public string PaxCompleteKey { get; set; }

        /// <summary>The language of the admin site's texts (MessageLanguage.Language; 0: English).</summary>
        public int Language { get; set; }
    }
}
