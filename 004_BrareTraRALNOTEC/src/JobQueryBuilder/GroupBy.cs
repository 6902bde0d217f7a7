/*
 * Renders a "GROUP BY" clause for a single column. A JobCountColumn source is grouped by its CASE
 * expression. Otherwise groupByAlias chooses between the source column's ResultKey and the
 * wrapping Column's own ResultKey. Each call returns a new clause that starts with the keyword, so
 * combining several columns is up to the caller.
 */
using System.Text;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Represents a column in a SQL 'SELECT' or 'GROUP BY' clause
    /// </summary>
    internal class GroupBy : IGroupBy
    {
        /// <summary>
        /// When true, the clause uses the wrapping Column's ResultKey instead of its source's.
        /// </summary>
        private bool _groupByResultColumn;
        private readonly string COALESCE_JOBPROTOCOL_KEYWORD = "ISNULL(jobprotocol,'')";
        private readonly string GROUP_BY_KEYWORD = "GROUP BY";
        
        /// <summary>
        /// groupByAlias defaults to false, meaning the source column's ResultKey is used.
        /// </summary>
        public GroupBy(Column column, bool groupByAlias = false)
        {
            this.Column = column;
            _groupByResultColumn = groupByAlias;
        }
        public StringBuilder GetGroupBy()
        {
            StringBuilder sb;
            sb = new StringBuilder(GROUP_BY_KEYWORD);
            sb.Append(" ");

            string okGroupBy = null;
            if (this.Column.Source is JobCountColumn)
            {
                JobCountColumn jobCountCol = (JobCountColumn)this.Column.Source;
                // The leading space adds to the one already appended, giving "GROUP BY  <case>".
                okGroupBy = " " + jobCountCol.GetCaseExpression();
                sb.Append(okGroupBy);
            }
            else
            {
                okGroupBy = this.Column.Source.ResultKey;
                // Ignored for JobCountColumn sources, which always use the CASE expression.
                if (this._groupByResultColumn == false)
                {
                    sb.Append(okGroupBy);
                }
                else
                {
                    sb.Append(" ");
                    // This branch adds a second space after the keyword, which the other branch
                    // does not.
                    sb.Append(Column.ResultKey);
                }
            }

            return sb;
        }

        public Column Column { get; private set; }
    }
}
