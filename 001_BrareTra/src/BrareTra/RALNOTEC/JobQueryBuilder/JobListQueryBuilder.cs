using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// The job queries JobSearchService runs: the jobs of the Job table (with their user) that
    /// match the search criteria, with the chosen columns, sorted by the columns' sort directions.
    /// The query returns the rows first, then a second result set holding the total count. Column
    /// keys are looked up in a fixed list (unknown keys are not selected); every value is a
    /// parameter.
    /// </summary>
    internal abstract class JobListQueryBuilder : IJobQueryBuilder
    {
        private static readonly Dictionary<string, string> SqlColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "JobId", "j.JobId" }, { "CompanyId", "j.CompanyId" }, { "UserId", "j.UserId" }, { "DeviceId", "j.DeviceId" },
            { "TransactionFrom", "j.TransactionFrom" }, { "JobType", "j.JobType" }, { "ComputerName", "j.ComputerName" },
            { "ProcessName", "j.ProcessName" }, { "Comments", "j.Comments" }, { "DocumentName", "j.DocumentName" },
            { "PaperSize", "j.PaperSize" }, { "PageWidth", "j.PageWidth" }, { "PageHeight", "j.PageHeight" },
            { "PageUnits", "j.PageUnits" }, { "IsColor", "j.IsColor" }, { "Copies", "j.Copies" },
            { "LogicalPages", "j.LogicalPages" }, { "PhysicalPages", "j.PhysicalPages" }, { "TotalCost", "j.TotalCost" },
            { "DatePrinted", "j.DatePrinted" }, { "Accounted", "j.Accounted" },
            { "UserName", "u.UserName" }, { "DisplayName", "u.DisplayName" }
        };

        /// <summary>
        /// The job grid's text filters on this program's jobs (a filter naming no field here is not applied).
        /// </summary>
        private static readonly Dictionary<string, string> TextColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "DocumentName", "j.DocumentName" }, { "UserName", "u.UserName" }, { "PrincipalName", "u.NetworkName" },
            { "FormName", "j.PaperSize" }, { "Notes", "j.Comments" }, { "CopyCount", "j.Copies" },
            { "PrinterName", "(SELECT Name FROM Printer WHERE DeviceId = j.DeviceId)" }, { "ServerName", "(SELECT Host FROM Printer WHERE DeviceId = j.DeviceId)" },
            { "Location", "(SELECT Location FROM Printer WHERE DeviceId = j.DeviceId)" }, { "CompanyName", "(SELECT Name FROM Company WHERE CompanyId = j.CompanyId)" }
        };

        /// <summary>
        /// The kind of a column's values: "text" (names and what users type), "date", "bool" or "number".
        /// </summary>
        internal static string ColumnType(string columnKey)
        {
            switch (columnKey)
            {
                case "ComputerName": case "ProcessName": case "Comments": case "DocumentName": case "PaperSize": case "UserName": case "DisplayName": return "text";
                case "DatePrinted": return "date";
                case "IsColor": case "Accounted": return "bool";
                default: return "number";
            }
        }

        /// <summary>
        /// The first row of the page and its size when the page is given by them (PagingInfo.Skip, Take).
        /// </summary>
        internal int? FirstRecord { get; set; }
        internal int? Take { get; set; }

        private const string From = " FROM Job j LEFT JOIN User u ON u.UserId = j.UserId";

        protected readonly JobSearchCriteria _criteria;
        protected readonly List<JobColumn> _columns;
        private string _sortColumn;
        private bool _sortDescending;

        protected JobListQueryBuilder(JobSearchCriteria criteria, List<JobColumn> columns)
        {
            _criteria = criteria ?? new JobSearchCriteria();
            _columns = (columns ?? new List<JobColumn>()).Where(c => c.ColumnKey != null && SqlColumns.ContainsKey(c.ColumnKey)).ToList();
        }

        /// <summary>
        /// The page's sort (PagingInfo.SortColumn, SortDirection "ASC"/"DESC"): sorts by that column
        /// first, before the columns' own sort directions.
        /// </summary>
        internal void SortBy(string columnKey, string direction)
        {
            _sortColumn = columnKey != null && _columns.Any(c => c.ColumnKey.Equals(columnKey, StringComparison.OrdinalIgnoreCase) && IsSortable(c)) ? columnKey : null;
            _sortDescending = string.Equals(direction, "DESC", StringComparison.OrdinalIgnoreCase);
        }

        protected static string Sql(JobColumn column)
        {
            return SqlColumns[column.ColumnKey];
        }

        /// <summary>
        /// All matching rows.
        /// </summary>
        public QueryBuilderResult Build()
        {
            return Build(0, 0);
        }

        /// <summary>
        /// pageIndex is zero-based (PagingInfo.PageIndex); a pageSize of 0 returns every row.
        /// </summary>
        public QueryBuilderResult Build(int pageIndex, int pageSize)
        {
            var parameters = new Dictionary<string, object>();
            var rows = new StringBuilder("SELECT ").Append(SelectList()).Append(From).Append(Where(parameters)).Append(GroupBy());
            var total = new StringBuilder("SELECT COUNT(*) AS TotalRecords FROM (SELECT 1").Append(From).Append(Where(parameters)).Append(GroupBy()).Append(")");

            var sorts = _columns.Where(c => c.SortDirection != PASortDirection.None && IsSortable(c))
                .Select(c => Sql(c) + (c.SortDirection == PASortDirection.Descending ? " DESC" : " ASC"));
            if (_sortColumn != null)
                sorts = new[] { SqlColumns[_sortColumn] + (_sortDescending ? " DESC" : " ASC") }.Concat(sorts);
            var orderBy = string.Join(", ", sorts);
            rows.Append(" ORDER BY ").Append(orderBy.Length > 0 ? orderBy : DefaultOrder);

            if (pageSize > 0)
            {
                rows.Append(" LIMIT @PageSize OFFSET @FirstRecord");
                parameters["PageSize"] = Take ?? pageSize;
                parameters["FirstRecord"] = FirstRecord ?? pageIndex * pageSize;
            }

            return new QueryBuilderResult(rows + ";\n" + total + ";", parameters);
        }

        protected abstract string SelectList();

        protected abstract string GroupBy();

        protected abstract string DefaultOrder { get; }

        protected virtual bool IsSortable(JobColumn column)
        {
            return true;
        }

        /// <summary>
        /// The criteria as a WHERE clause: printed date range (a date-range type other than All or
        /// Custom gives the range; else the start and end dates), user, user group, printer,
        /// printer group, company, job type and jobs not yet accounted.
        /// </summary>
        private string Where(Dictionary<string, object> parameters)
        {
            var conditions = new List<string>();
            DateTime? start = _criteria.DatePrintedStart, end = _criteria.DatePrintedEnd;
            if (_criteria.RangeType != PADateRangeType.All && _criteria.RangeType != PADateRangeType.Custom)
            {
                DateTime fromDate, toDate;
                _criteria.RangeType.Range(_criteria.RangeTimeZone ?? TimeZoneInfo.Local, out fromDate, out toDate, false);
                start = fromDate;
                end = toDate;
            }
            else if (_criteria.RangeType == PADateRangeType.Custom && end.HasValue && end.Value.TimeOfDay == TimeSpan.Zero)
                end = end.Value.AddDays(1).AddTicks(-1); // a To date with no time of day holds that day's jobs

            Add(conditions, parameters, start, "j.DatePrinted >= @DatePrintedStart", "DatePrintedStart");
            Add(conditions, parameters, end, "j.DatePrinted <= @DatePrintedEnd", "DatePrintedEnd");
            Add(conditions, parameters, _criteria.UserId, "j.UserId = @UserId", "UserId");
            Add(conditions, parameters, _criteria.UserGroupId, "j.UserId IN (SELECT ObjectId FROM GroupMember WHERE GroupId = @UserGroupId AND Type = @UserMemberType)", "UserGroupId");
            if (_criteria.UserGroupId.HasValue)
                parameters["UserMemberType"] = (int)PAGroupMembershipType.User;
            Add(conditions, parameters, _criteria.PrinterId, "j.DeviceId = @PrinterId", "PrinterId");
            Add(conditions, parameters, _criteria.PrinterGroupId, "j.DeviceId IN (SELECT ObjectId FROM GroupMember WHERE GroupId = @PrinterGroupId AND Type = @PrinterMemberType)", "PrinterGroupId");
            if (_criteria.PrinterGroupId.HasValue)
                parameters["PrinterMemberType"] = (int)PAGroupMembershipType.Printer;
            Add(conditions, parameters, _criteria.CompanyId, "j.CompanyId = @CompanyId", "CompanyId");
            Add(conditions, parameters, _criteria.JobType.HasValue ? (int?)_criteria.JobType.Value : null, "j.JobType = @JobType", "JobType");
            if (_criteria.OnlyAccountingPending)
                conditions.Add("j.Accounted = 0");
            if (_criteria.SearchJobDate)
            {
                Add(conditions, parameters, _criteria.ProcessFrom?.ToString("yyyy-MM-dd"), "date(j.DatePrinted) >= @ProcessDateFrom", "ProcessDateFrom");
                Add(conditions, parameters, _criteria.ProcessTo?.ToString("yyyy-MM-dd"), "date(j.DatePrinted) <= @ProcessDateTo", "ProcessDateTo");
            }
            if (_criteria.SearchJobTime)
            {
                Add(conditions, parameters, _criteria.ProcessFrom?.ToString("HH:mm:ss"), "time(j.DatePrinted) >= @ProcessTimeFrom", "ProcessTimeFrom");
                Add(conditions, parameters, _criteria.ProcessTo?.ToString("HH:mm:ss"), "time(j.DatePrinted) <= @ProcessTimeTo", "ProcessTimeTo");
            }
            if (_criteria.JobDateInterval != null && _criteria.JobDateInterval.Contains(0))
                conditions.Add("CAST(strftime('%w', j.DatePrinted) AS INTEGER) IN (" + string.Join(", ", Enumerable.Range(0, _criteria.JobDateInterval.Length).Where(d => _criteria.JobDateInterval[d] == 1).Concat(new[] { -1 })) + ")");
            foreach (var filter in (_criteria.TextFilters ?? new Dictionary<string, string>()).Where(f => !string.IsNullOrEmpty(f.Value) && TextColumns.ContainsKey(f.Key)))
                // a count is matched whole (a copy count of 1 is not 11's), a text by what it holds
                Add(conditions, parameters, filter.Key == "CopyCount" ? filter.Value : "%" + filter.Value + "%", TextColumns[filter.Key] + (filter.Key == "CopyCount" ? " = @Filter" : " LIKE @Filter") + filter.Key, "Filter" + filter.Key);

            return conditions.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", conditions);
        }

        private static void Add(List<string> conditions, Dictionary<string, object> parameters, object value, string condition, string name)
        {
            if (value == null)
                return;
            conditions.Add(condition);
            parameters[name] = value;
        }
    }

    /// <summary>
    /// One row per job: the chosen columns and the job's id.
    /// </summary>
    internal class DetailList : JobListQueryBuilder
    {
        public DetailList(JobSearchCriteria criteria, List<JobColumn> columns) : base(criteria, columns)
        {
        }

        protected override string SelectList()
        {
            return string.Join(", ", new[] { "j.JobId AS JobId" }.Concat(_columns.Where(c => !c.ColumnKey.Equals("JobId", StringComparison.OrdinalIgnoreCase)).Select(c => Sql(c) + " AS " + c.ColumnKey)));
        }

        protected override string GroupBy()
        {
            return string.Empty;
        }

        protected override string DefaultOrder
        {
            get { return "j.JobId ASC"; }
        }
    }

    /// <summary>
    /// One row per distinct value of the chosen columns that have no aggregation, with the
    /// aggregated columns (Sum, Min, Max, Average, Count) and the number of jobs (JobCount).
    /// </summary>
    internal class SummaryList : JobListQueryBuilder
    {
        public SummaryList(JobSearchCriteria criteria, List<JobColumn> columns) : base(criteria, columns)
        {
        }

        private IEnumerable<JobColumn> Grouped
        {
            get { return _columns.Where(c => c.AggregationType == PAAggregationType.None); }
        }

        protected override string SelectList()
        {
            return string.Join(", ", _columns.Select(c => c.AggregationType == PAAggregationType.None
                    ? Sql(c) + " AS " + c.ColumnKey
                    : string.Format("{0}({1}) AS {2}", c.AggregationType == PAAggregationType.Average ? "AVG" : c.AggregationType.ToString().ToUpperInvariant(), Sql(c), c.ColumnKey))
                .Concat(new[] { "COUNT(*) AS JobCount" }));
        }

        protected override string GroupBy()
        {
            return Grouped.Any() ? " GROUP BY " + string.Join(", ", Grouped.Select(Sql)) : string.Empty;
        }

        protected override bool IsSortable(JobColumn column)
        {
            return column.AggregationType == PAAggregationType.None;
        }

        protected override string DefaultOrder
        {
            get { return "JobCount DESC"; }
        }
    }
}
