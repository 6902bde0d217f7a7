using System.Text;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// An Order By clause referencing an SQL function.
    /// </summary>
    internal class OrderByFunction : IOrderBy
    {
        private IFunction _column;

        /// <summary>
        /// Create a new Order By clause.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="sortOrder"></param>
        public OrderByFunction(IFunction column, PASortDirection sortOrder)
        {
            _column = column;
            SortOrder = sortOrder;

            // Both expressions are built once here, so later changes to SortOrder do not alter the
            // text GetOrderBy returns.
            _columnExpression = $"{Column.Table.Name}.{Column.Name}";
            // The sort direction is written as its SQL keyword.
            _sortExpression = SortOrder == PASortDirection.Descending ? "DESC" : "ASC";
        }

        /// <summary>
        /// Gets the SQL function used in the Order By clause.
        /// </summary>
        public Column Column { get => _column.Column; }

        /// <summary>
        /// Gets or sets the result sort order.
        /// </summary>
        public PASortDirection SortOrder { get; set; }

        private readonly string _columnExpression;
        private readonly string _sortExpression;

        /// <summary>
        /// Gets the Order By clause text.
        /// </summary>
        /// <returns></returns>
        public virtual StringBuilder GetOrderBy()
        {
            StringBuilder orderBy = new StringBuilder();

            orderBy.Append($"{_columnExpression} {_sortExpression}");

            return orderBy;
        }
    }
}
