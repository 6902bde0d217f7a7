/*
 * Renders one plain column for a select list: the column's ResultKey, optionally followed by " AS
 * alias". With an alias, the fragment starts with a space; without one, it is ResultKey alone with
 * no leading space. Column is fixed at construction.
 */
using System.Text;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Represents a column in a SQL SELECT 'FROM' clause
    /// </summary>
    internal class Select : IFrom
    {
        /// <summary>
        /// A null value means no alias; only the two-argument constructor sets it.
        /// </summary>
        public string _alias;

        public Select(Column column)
        {
            this.Column = column;
        }

        public Select(Column column, string alias)
            : this(column)
        {
            this._alias = alias;
        }

        #region IFrom Members

        public StringBuilder GetFrom()
        {
            StringBuilder sb;
            // ResultKey may already contain its own "AS" clause, for example when the column is an
            // AliasedColumn.
            string okSelectColumn = this.Column.ResultKey;

            if (this._alias != null)
            {
                sb = new StringBuilder(30);
                sb.Append(" ");
                sb.Append(okSelectColumn);
                sb.Append(" ");
                sb.Append("AS");
                sb.Append(" ");
                sb.Append(this._alias);
            }
            else
            {
                // Without an alias no separator is added, so the caller must supply any spacing.
                sb = new StringBuilder(okSelectColumn);
            }

            return sb;
        }

        public Column Column { get; private set; }

        #endregion
    }
}
