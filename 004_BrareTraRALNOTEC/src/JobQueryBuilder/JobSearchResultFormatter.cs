using System;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    public partial class JobSearchResultFormatter
    {
        /// <summary>
        /// Formats one column of a job search result for display. The format routine is chosen
        /// once, in the constructor.
        /// </summary>
        private readonly string _columnKey;
        private readonly PAColumnType _columnType;
        private readonly DateTimePreference _dateTimePref;
        private readonly Func<JobSearchResult, object> _formatDelegate;

        /// <summary>The textual format of the floating point number.</summary>
        private readonly int _numberFormat;

        /// <summary>The decimal place formatting of the floating point number.</summary>
        private readonly int _decimalDisplay;

        /// <summary>
        /// Creates a new instance of <see cref="JobSearchResultFormatter"/>.
        /// </summary>
        /// <param name="columnKey">Field name to display with given formatting.</param>
        /// <param name="columnType">Type of column to culture-ize.</param>
        /// <param name="dateTimePref">System level date formatting preference.</param>
        /// <param name="systemDecimalPlaces">System level number of decimal places to display.</param>
        public JobSearchResultFormatter(
            string columnKey,
            PAColumnType columnType,
            DateTimePreference dateTimePref,
            int systemDecimalPlaces)
        {
            this._columnKey = columnKey;
            this._columnType = columnType;
            this._dateTimePref = dateTimePref;
            // _numberFormat is never assigned here, so it stays 0.
            _decimalDisplay = systemDecimalPlaces;

            // Delegates are used to avoid type inspection on every result
            _formatDelegate = columnType.IsFloatingPointType()
                ? (Func<JobSearchResult, object>)FormatFloatingResult
                : (columnType.IsDateTimeType() && dateTimePref != null && dateTimePref.DateTimeFormatOption != null)
                    ? FormatDateTimeResult
                    : (Func<JobSearchResult, object>)FormatResult;
        }

        /// <summary>
        /// Format a <see cref="JobSearchResult"/> value for display.
        /// </summary>
        /// <param name="result">Result of query for given job and column.</param>
        /// <returns>Formatted display object.</returns>
        public object Format(JobSearchResult result)
        {
            // Uses the delegate chosen in the constructor. Floating point types take priority over
            // date and time types.
            return _formatDelegate(result);
        }
    }
}
