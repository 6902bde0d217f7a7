using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// A Group by clause referencing an SQL function.
    /// </summary>
    internal class GroupByFunction : IGroupBy
    {
        private IFunction _column;

        /// <summary>
        /// Create a new group by clause.
        /// </summary>
        /// <param name="column"></param>
        public GroupByFunction(IFunction column)
        {
            _column = column;
        }

        /// <summary>
        /// Gets the SQL group by clause text.
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetGroupBy()
        {
            StringBuilder groupBy = new StringBuilder();

            // The function's column is qualified by its table name, e.g. T.C, matching the text
            // OrderByFunction writes for the same column.
            groupBy.Append($"{_column.Column.Table.Name}.{_column.Column.Name}");

            return groupBy;
        }
    }
}
