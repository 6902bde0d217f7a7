using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrareTra.RALNOTEC.JobQueryBuilder.Restriction;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// A selected column as the job grid heads it (its key) and the format its value is shown in.
    /// </summary>
    internal class ColumnDefinition
    {
        public string Header { get; set; }
        public string Format { get; set; }
    }

    /// <summary>
    /// A column of the SELECT list, under its alias.
    /// </summary>
    interface ISelect : IFrom
    {
        string Alias { get; set; }
        ColumnDefinition ColumnDefinition { get; }
    }

    internal static class PAConstants
    {
        // A column with no sort direction is not ordered on; a column with no format is shown as read.
        internal const PASortDirection DEFAULT_SORT_DIRECTION = PASortDirection.None;
        internal const string REFERENCE_FORMAT_DEFAULT = "";
    }

    internal static class PAJobColumnsConstants
    {
        // The job table's job type column, by its key.
        internal const string JobType = "JobMode";
    }

    internal static class PAComparisonOperator
    {
        internal new const Comparison.ComparisonType Equals = Comparison.ComparisonType.Equal;
    }

    /// <summary>
    /// The parts of a job query for the job columns chosen, each column found by its key among the
    /// column definitions.
    /// </summary>
    internal partial class ColumnFactory
    {
        // One select per column key, shared by the SELECT list and the tables it reads.
        private readonly Dictionary<string, Select> _selects = new Dictionary<string, Select>();

        private static Column FindByKey(string key)
        {
            return ColumnDefinitions.FindColumn(key, false);
        }

        public ISelect GetSelect(string key, string format, bool useAggregation)
        {
            if (!_selects.ContainsKey(key))
            {
                _selects[key] = new Select(FindByKey(key)) { ColumnDefinition = new ColumnDefinition { Header = key, Format = format } };
            }
            return _selects[key];
        }

        public IFrom GetFrom(string key, bool useAggregation)
        {
            Select select;
            return _selects.TryGetValue(key, out select) ? select : null;
        }

        /// <summary>
        /// One group-by of all the given columns.
        /// </summary>
        public IGroupBy GetGroupBy(string[] keys)
        {
            return new GroupByColumns(keys.Select(k => new GroupBy(FindByKey(k))).ToList());
        }

        /// <summary>
        /// The join that brings a table to the job, or none when the table is the job's own or is
        /// already joined (it is then in one of the two lists).
        /// </summary>
        public IEnumerable<IJoin> GetJoins(List<Table> tablesInFrom, Table table, bool forRestriction, ref List<Table> leftJoinedTables, ref List<Table> innerJoinedTables)
        {
            if (table == null || table.Equals(Table.Jobs) || leftJoinedTables.Contains(table) || innerJoinedTables.Contains(table))
            {
                return Enumerable.Empty<IJoin>();
            }
            innerJoinedTables.Add(table);
            return new[] { new RegularJobJoin(table) };
        }

        public IOrderBy GetOrderBy(string key, PASortDirection sortDirection)
        {
            return new OrderBy(FindByKey(key), sortDirection);
        }

        public IRestriction GetCriteria(string key, Comparison.ComparisonType comparison, object value)
        {
            return new Comparison(FindByKey(key), value, comparison);
        }

        /// <summary>
        /// Keeps the jobs that hold a value in the column compared on.
        /// </summary>
        public IEnumerable<IRestriction> AddCompareRestriction(string key)
        {
            return new[] { RestrictionFactory.NotEquals(FindByKey(key), string.Empty) };
        }

        private class GroupByColumns : IGroupBy
        {
            private readonly List<GroupBy> _groupBys;

            public GroupByColumns(List<GroupBy> groupBys)
            {
                _groupBys = groupBys;
            }

            public StringBuilder GetGroupBy()
            {
                return new StringBuilder(string.Join(", ", _groupBys.Select(g => g.GetGroupBy())));
            }
        }
    }

    /// <summary>
    /// The column factory of a job query: the search criteria decide the date column's direction.
    /// </summary>
    internal class JobColumnFactory : ColumnFactory
    {
        public JobColumnFactory(JobSearchCriteria criteria, List<JobColumn> columns) : base(criteria)
        {
        }
    }
}
