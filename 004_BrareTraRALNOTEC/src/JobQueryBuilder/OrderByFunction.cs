/*
 * Renders an ORDER BY item that sorts on a function call: Name(parameters) wrapped before and
 * after in the column's Quote string, then a space and the sort direction's description. The
 * direction can be set after construction and applies to the next GetOrderBy call, since each call
 * builds a new string.
 */
using System.Text;
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal class OrderByFunction : IOrderBy
    {
        private PASortDirection _sortOrder;
        private IFunction _orderByFunction;
        private readonly string _aggTypeClosing;
        private readonly string _colTable;

        public OrderByFunction(IFunction column, PASortDirection sortOrder)
        {
            this._orderByFunction = column;
            this.SortOrder = sortOrder;
        }

        public Column Column
        {
            get { return this._orderByFunction.Column; }
        }

        public PASortDirection SortOrder
        {
            get { return this._sortOrder; }
            set { this._sortOrder = value; }
        }

        public virtual StringBuilder GetOrderBy()
        {
            var orderByClause = new StringBuilder(string.Format("{0}{1}({2}){3} {4}", this._orderByFunction.Column.Quote, this._orderByFunction.FunctionName, this._orderByFunction.Parameters, this._orderByFunction.Column.Quote, this._sortOrder.GetDescription()));
            return orderByClause;
        }
    }
}
