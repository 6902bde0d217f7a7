/*
 * Pairs a column with a sort direction and renders them as one ORDER BY term: the column's
 * ToString text followed by " ASC " for Ascending and " DESC " for any other direction, in a new
 * StringBuilder on each call so callers can append to it.
 */
using System.Text;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal class OrderBy : IOrderBy
    {
        public OrderBy(Column column, PASortDirection sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        /// <summary>
        /// Gets or sets the order by column information.
        /// </summary>
        /// <value>
        /// The order by column.
        /// </value>
        public Column Column
        {
            get;
            set;
        }

        public PASortDirection SortOrder
        {
            get;
            set;
        }

        public virtual StringBuilder GetOrderBy()
        {
            var columnData = (Column)Column;
            StringBuilder orderByColumnBuilder = new StringBuilder();
            orderByColumnBuilder.Append(columnData.ToString());
            orderByColumnBuilder.Append((SortOrder == PASortDirection.Ascending) ? " ASC " : " DESC ");
            return orderByColumnBuilder;
        }
    }
}
