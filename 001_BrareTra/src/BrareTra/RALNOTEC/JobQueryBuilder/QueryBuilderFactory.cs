using System.Collections.Generic;
using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
	using SearchCriteria = BrareTra.RALNOTEC.Models.JobSearchCriteria;
	using Columns = List<BrareTra.RALNOTEC.Models.JobColumn>;

	/// <summary>
	/// Formats the value of one column, chosen by key and column type, from a result row.
	/// </summary>
	public class JobSearchResultFormatter
	{
		private readonly string _columnKey;
		private readonly Models.Enums.PAColumnType _columnType;
		private readonly DateTimePreference _dateTimePref;
		private readonly Func<JobSearchResult, object> _formatter;
		private readonly int _systemDecimalPlaces;
		private readonly int _systemPaperSizeUnit;

		/// <summary>
		/// The decimal places and date/time preference come from system settings and apply to every
		/// row this formatter handles.
		/// </summary>
		public JobSearchResultFormatter(string columnKey, Models.Enums.PAColumnType columnType, DateTimePreference dateTimePref, int systemDecimalPlaces)
		{
		}

		public object Format(JobSearchResult result)
		{
					return null;
		}

		private object DateFormat(JobSearchResult a)
		{
					return null;
		}

		private object TimeFormat(JobSearchResult a)
		{
					return null;
		}

		private object DateTimeFormat(JobSearchResult a)
		{
					return null;
		}

		private object DurationFormat(JobSearchResult a)
		{
					return null;
		}

		private object CostFormat(JobSearchResult a)
		{
					return null;
		}

		private object TotalCostFormat(JobSearchResult a)
		{
					return null;
		}

		private object NumberFormat(JobSearchResult a)
		{
					return null;
		}

		private object PaperSizeFormat(JobSearchResult a)
		{
					return null;
		}
	}

	public abstract class QueryBuilderFactory
	{
		/// <summary>
		/// The overloads without PagingInfo build the query without paging.
		/// </summary>
		public static QueryBuilderResult GetJobDetailQuery(SearchCriteria criteria, Columns columns)
		{
					return null;
		}

		/// <summary>
		/// This overload builds the same detail query restricted to the page described by pageInfo.
		/// </summary>
		public static QueryBuilderResult GetJobDetailQuery(SearchCriteria criteria, Columns columns, PagingInfo pageInfo)
		{
					return null;
		}

		public static QueryBuilderResult GetJobSummaryQuery(SearchCriteria criteria, Columns columns)
		{
					return null;
		}

		public static QueryBuilderResult GetJobSummaryQuery(SearchCriteria criteria, Columns columns, PagingInfo pageInfo)
		{
					return null;
		}

		/// <summary>
		/// Builds its query from the saved report definition alone, not from search criteria and
		/// columns.
		/// </summary>
		public static QueryBuilderResult GetJobCustomReportQuery(JobCustomReport jobCustomReport)
		{
					return null;
		}
	}
}
