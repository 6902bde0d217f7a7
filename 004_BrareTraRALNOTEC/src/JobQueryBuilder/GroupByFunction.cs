/*
 * Renders a GROUP BY item as the function call Name(parameters) with the column's Quote string
 * written before and after it. This is the same wrapping that OrderByFunction uses, without a sort
 * direction.
 */
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal class GroupByFunction : IGroupBy
    {
        private IFunction _groupByFunction;

        public GroupByFunction(IFunction column)
        {
            this._groupByFunction = column;
        }

        public StringBuilder GetGroupBy()
        {
            var orderByClause = new StringBuilder(string.Format("{0}{1}({2}){3}", this._groupByFunction.Column.Quote, this._groupByFunction.FunctionName, this._groupByFunction.Parameters, this._groupByFunction.Column.Quote));
            return orderByClause;
        }
    }
}
