using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Creates one formatter per column, sharing the system decimal places and the user's date
    /// preferences.
    /// </summary>
    public class JobSearchResultFormatterFactory
    {
        private readonly GeneralSettings _generalSettings;
        private readonly DateTimePreference _dateTimePreferences;

        /// <summary>
        /// Creates a new instance of <see cref="JobSearchResultFormatterFactory"/>.
        /// </summary>
        /// <param name="settings">BrareTra system general settings.</param>
        /// <param name="dateTimePreferences">User's date format preferences.</param>
        public JobSearchResultFormatterFactory(GeneralSettings settings, DateTimePreference dateTimePreferences)
        {
            this._generalSettings = settings;
            this._dateTimePreferences = dateTimePreferences;
        }

        /// <summary>Build a formatter for a given job and column.</summary>
        /// <param name="column">Column to extract, format, and display.</param>
        /// <returns>
        /// An instance of <see cref="JobSearchResultFormatter"/> that will
        /// culture-ize a given database result object for the UI.
        /// </returns>
        public JobSearchResultFormatter Create(JobColumn column)
        {
            // Only date and time columns get the preferences. All others get null, which makes the
            // formatter skip date formatting.
            var dateTimePref = column.ColumnType.IsDateTimeType() ? _dateTimePreferences : null;
            // Reads DecimalPlaces on each call, so the settings object must not be null.
            return new JobSearchResultFormatter(column.ResultKey,
                column.ColumnType, dateTimePref, _generalSettings.DecimalPlaces);
        }
    }
}
