using System.Text;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// An Order By clause that references an aggregation function.
    /// </summary>
    /// <remarks>
    /// Used to order results by numeric results of an aggregation function.
    /// </remarks>
    internal class AggregateOrderBy : OrderBy
    {
        /// <summary>
        /// Gets the aggregation type used in the SQL Order By expression.
        /// </summary>
        public PAAggregationType AggregationType { get; private set; }

        public AggregateOrderBy(Column column, PASortDirection sortOrder, PAAggregationType aggregationType) : base(column, sortOrder)
        {
            AggregationType = aggregationType;
        }

        /// <summary>
        /// Counting uses a fixed column expression and ignores Column. Average and total take the
        /// table and column names at render time.
        /// </summary>
        private readonly string _count = $"COUNT({JobQuery.AMBIGUOUS_COLUMN})";
        /// <summary>
        /// The column value is divided by 1024 before aggregating, so a value of 2048 contributes
        /// 2.
        /// </summary>
        private readonly string _avg = "AVG({0}.{1}/1024)";
        private readonly string _sum = "SUM({0}.{1}/1024)";

        /// <summary>
        /// Gets the SQL Order By clause text.
        /// </summary>
        /// <returns></returns>
        public override StringBuilder GetOrderBy()
        {
            StringBuilder orderBy = new StringBuilder();

            string orderExpr = GetOrderByText();

            // Yields text such as "SUM(T.C/1024) DESC": the aggregate, or the qualified column
            // when there is no aggregate, then the SQL sort direction.
            string orderKey = orderExpr.Length > 0 ? orderExpr : $"{Column.Table.Name}.{Column.Name}";
            string direction = SortOrder == PASortDirection.Descending ? "DESC" : "ASC";
            orderBy.Append($"{orderKey} {direction}");

            return orderBy;
        }

        private string GetOrderByText()
        {
            switch (AggregationType)
            {
                case PAAggregationType.Count:
                    return _count;
                case PAAggregationType.Average:
                    return string.Format(_avg, Column.Table.Name, Column.Name);
                case PAAggregationType.Sum:
                    return string.Format(_sum, Column.Table.Name, Column.Name);
                // Any other aggregation type yields an empty expression, so the column is used
                // with the sort direction instead.
                default:
                    return string.Empty;
            }
        }
    }
}

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Names shared by the job queries.
    /// </summary>
    internal static class JobQuery
    {
        /// <summary>
        /// What a count counts when no one table's column may be named: every row.
        /// </summary>
        internal const string AMBIGUOUS_COLUMN = "*";
    }
}
