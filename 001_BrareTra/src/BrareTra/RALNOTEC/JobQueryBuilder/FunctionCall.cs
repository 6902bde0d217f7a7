using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// An SQL function call used in a FROM clause.
    /// </summary>
    internal class FunctionCall : IFrom
    {
        private FunctionColumn _column;

        /// <summary>
        /// Create a new function call.
        /// </summary>
        /// <param name="column"></param>
        public FunctionCall(FunctionColumn column)
        {
            _column = column;
        }

        /// <summary>
        /// Gets the function that is called in SQL function call.
        /// </summary>
        public Column Column { get => _column.Column; }

        public Table TableType => _column.Table;

        /// <summary>
        /// Gets the SQL text to call the function with Oracle friendly syntax.
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetFrom()
        {
            StringBuilder from = new StringBuilder();

            // Produces text such as TABLE(fn('tbl')) or TABLE(fn('tbl',a,b)). The table name goes
            // inside single quotes, so it is passed to the function as a string literal.
            from.Append("TABLE(");
            from.Append(_column.FunctionName);
            from.Append("('");
            from.Append(_column.TableName);
            from.Append("'");

            // The comma is added only when there are parameters, so an empty parameter list leaves
            // no trailing comma.
            if (_column.Parameters.Length > 0)
            {
                from.Append(",");
                from.Append(_column.FunctionParameters);
            }

            from.Append("))");

            return from;
        }
    }
}
