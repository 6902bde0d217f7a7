/*
 * Renders a function column as one SELECT-list item in the form Name(parameters) AS alias. All
 * three parts are read from the wrapped FunctionColumn, which the Column property also returns.
 */
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal class FunctionCall : IFrom
    {
        private FunctionColumn _column;

        public FunctionCall(FunctionColumn column)
        {
            this._column = column;
        }

        public Column Column
        {
            get { return this._column; }
        }

        public StringBuilder GetFrom()
        {
            return new StringBuilder(string.Format("{0}({1}) AS {2}", this._column.FunctionName, this._column.Parameters, this._column.Alias));
        }
    }
}
