using System;
using System.Text;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Represents a column either in the select list or 'order by' clause
    /// which can have an order applied to it
    /// </summary>
    internal class OrderBy : IOrderBy
    {
        private readonly string SELECT_KEYWORD = "SELECT";
        private readonly string FROM_KEYWORD = "FROM";
        private readonly string ORDERBY_KEYWORD = "ORDER BY";

        public OrderBy(Column column, PASortDirection sortOrder)
        {
            this.Column = column;
            SortOrder = sortOrder;
        }

        /// <summary>
        /// Yields text like "ORDER BY &lt;ResultKey&gt; DESC", taking the enum name in upper case
        /// as the SQL direction.
        /// </summary>
        public virtual StringBuilder GetOrderBy()
        {
            StringBuilder sb;
            sb = new StringBuilder(ORDERBY_KEYWORD);
            sb.Append(" ");
            sb.Append(Column.ResultKey);
            sb.Append(" ");
            sb.Append(SortOrder.ToString().ToUpper());
            
            return sb;
        }

        public PASortDirection SortOrder { get; set; }

        public Column Column { get; set; }
    }
}
