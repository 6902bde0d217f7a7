/*
 * Turns raw job search rows into display values and builds job queries. JobSearchResultFormatter
 * picks one formatting delegate from the column type when it is constructed, and Format then
 * applies that delegate to each row. Every routine reads the raw value through Value, so a row
 * that lacks the column yields null. QueryBuilderFactory's static methods build a new detail or
 * summary builder from the criteria and columns and return the result of its Build call.
 */
using System.Collections.Generic;
using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
	using SearchCriteria = BrareTra.RALNOTEC.Models.JobSearchCriteria;
	using Columns = List<BrareTra.RALNOTEC.Models.JobColumn>;

	public class JobSearchResultFormatter
	{
		private readonly string _columnKey;
		private readonly Models.Enums.PAColumnType _columnType;
		private readonly DateTimePreference _dateTimePref;
		/// <summary>
		/// Takes the whole row rather than one value, so a routine such as PaperSizeFormat can also
		/// read a second column.
		/// </summary>
		private readonly Func<JobSearchResult, object> _formatter;
		private readonly int _systemDecimalPlaces;
		private readonly int _systemPaperSizeUnit;

		public JobSearchResultFormatter(string columnKey, Models.Enums.PAColumnType columnType, DateTimePreference dateTimePref, int systemDecimalPlaces)
		{
			_columnKey = columnKey;
			_columnType = columnType;
			_dateTimePref = dateTimePref;
			_systemDecimalPlaces = systemDecimalPlaces;
			// The routine is chosen once per column; a date column without preferences is shown as read.
			switch (columnType)
			{
				case Models.Enums.PAColumnType.DateTime: _formatter = dateTimePref != null ? DateTimeFormat : (Func<JobSearchResult, object>)Value; break;
				case Models.Enums.PAColumnType.LocalDate: _formatter = dateTimePref != null ? DateFormat : (Func<JobSearchResult, object>)Value; break;
				case Models.Enums.PAColumnType.Cost: _formatter = CostFormat; break;
				case Models.Enums.PAColumnType.Decimal: _formatter = NumberFormat; break;
				case Models.Enums.PAColumnType.PageDimensions: _formatter = PaperSizeFormat; break;
				default: _formatter = Value; break;
			}
		}

		/// <summary>
		/// Runs once per row. For a date, cost, decimal or page-dimension column it returns a
		/// string, for other column types the raw value, and null when the row lacks the column.
		/// </summary>
		public object Format(JobSearchResult result)
		{
			return _formatter(result);
		}

		/// <summary>
		/// The column's value in the row, null when the row lacks it.
		/// </summary>
		private object Value(JobSearchResult a)
		{
			object value;
			return a.TryGetValue(_columnKey, out value) ? value : null;
		}

		private object DateFormat(JobSearchResult a)
		{
			var value = Value(a);
			// Convert.ToDateTime keeps a stored DateTime as it is or parses a string with the
			// current culture; only the date part is written out.
			return value == null ? null : _dateTimePref.Format(Convert.ToDateTime(value), PADateTimeFormatOption.DateOnly);
		}

		private object TimeFormat(JobSearchResult a)
		{
					return null;
		}

		private object DateTimeFormat(JobSearchResult a)
		{
			// Job times are stored in UTC and shown in the user's time zone.
			var value = Value(a);
			return value == null ? null : _dateTimePref.FormatFromUniversalTime(Convert.ToDateTime(value));
		}

		private object DurationFormat(JobSearchResult a)
		{
					return null;
		}

		private object CostFormat(JobSearchResult a)
		{
			var value = Value(a);
			// With two decimal places the format is "C2", so 12.5 becomes "$12.50" under en-US;
			// the current culture chooses the symbol and separators.
			return value == null ? null : Convert.ToDecimal(value).ToString("C" + _systemDecimalPlaces);
		}

		private object TotalCostFormat(JobSearchResult a)
		{
					return null;
		}

		private object NumberFormat(JobSearchResult a)
		{
			var value = Value(a);
			// "N2" for two places: 1234.5 becomes "1,234.50" under en-US, with group separators
			// and rounding to the set number of places.
			return value == null ? null : Convert.ToDecimal(value).ToString("N" + _systemDecimalPlaces);
		}

		/// <summary>
		/// A page dimension in the units the row names, else in the system's units.
		/// </summary>
		private object PaperSizeFormat(JobSearchResult a)
		{
			var value = NumberFormat(a);
			// Builds on NumberFormat, so the number already carries the system decimal places
			// before a space and the unit enum's name are appended.
			return value == null ? null : string.Format("{0} {1}", value, (PAPaperSizeUnits)(a.PaperSizeUnits ?? _systemPaperSizeUnit));
		}
	}

	public abstract class QueryBuilderFactory
	{
		/// <summary>
		/// Each call creates a new JobDetailQueryBuilder; without PagingInfo, zero is passed as
		/// both page index and page size.
		/// </summary>
		public static QueryBuilderResult GetJobDetailQuery(SearchCriteria criteria, Columns columns)
		{
			return new JobDetailQueryBuilder(criteria, columns).Build(0, 0);
		}

		/// <summary>
		/// pageInfo must be non-null; its PageIndex and PageSize go to Build unchanged.
		/// </summary>
		public static QueryBuilderResult GetJobDetailQuery(SearchCriteria criteria, Columns columns, PagingInfo pageInfo)
		{
			return new JobDetailQueryBuilder(criteria, columns).Build(pageInfo.PageIndex, pageInfo.PageSize);
		}

		/// <summary>
		/// Same pattern as the detail queries, but using the summary builder from the QueryBuilder
		/// namespace.
		/// </summary>
		public static QueryBuilderResult GetJobSummaryQuery(SearchCriteria criteria, Columns columns)
		{
			return new QueryBuilder.JobSummaryQueryBuilder(criteria, columns).Build(0, 0);
		}

		public static QueryBuilderResult GetJobSummaryQuery(SearchCriteria criteria, Columns columns, PagingInfo pageInfo)
		{
			return new QueryBuilder.JobSummaryQueryBuilder(criteria, columns).Build(pageInfo.PageIndex, pageInfo.PageSize);
		}

		public static QueryBuilderResult GetJobCustomReportQuery(JobCustomReport jobCustomReport)
		{
					return null;
		}
	}
}
