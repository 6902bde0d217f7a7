/*
 * Builds one JobSearchResultFormatter per job column, handing each the date-time preferences and
 * the general settings' decimal places, which are taken once by the constructor.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
	/// <summary>
	/// Create job search formatters that will handle the specific column types
	/// </summary>
	public class JobSearchResultFormatterFactory
	{
		private readonly DateTimePreference _dateTimePreferences;
		private readonly GeneralSettings _generalSettings;

		public JobSearchResultFormatterFactory(GeneralSettings settings, DateTimePreference dateTimePreferences)
		{
			_generalSettings = settings;
			_dateTimePreferences = dateTimePreferences;
		}

		public JobSearchResultFormatter Create(JobColumn column)
		{
			// Column key and type pick the formatter's routine; a null preference leaves date
			// columns unformatted.
			return new JobSearchResultFormatter(column.ColumnKey, column.ColumnType, _dateTimePreferences, _generalSettings.NumberDecimalPlaces);
		}
	}
}
