/*
 * Builds the SQL select-list fragment for one aggregated column: a distinct count, an average or a
 * sum, with average and sum wrapped in ISNULL so they default to 0, optionally followed by an
 * alias. GetFrom chooses the function from the column id and the requested PAAggregationType.
 * GetColumnAlias supplies the expression being aggregated: the CASE expression of a JobCountColumn
 * source cast to nvarchar(max), or otherwise the source column's ResultKey. Column and Function
 * are set at construction and read-only afterwards.
 */
using System;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Represents a column in a SQL SELECT 'FROM' clause
    /// which must have a function applied to it
    /// </summary>
    internal class Aggregate : IFrom
    {
        /// <summary>
        /// Written after " AS " when not null; only the three-argument constructor sets it.
        /// </summary>
        private string _alias;
        private readonly string COALESCE_JOBPROTOCOL_KEYWORD = "ISNULL(jobprotocol,'')";
        private readonly string AS_KEYWORD = "AS";
        private readonly string FROM_KEYWORD = "FROM";
        private readonly string GROUP_BY_KEYWORD = "GROUP BY";
        private readonly string SELECT_KEYWORD = "SELECT";

        public Aggregate(Column column, PAAggregationType function)
        {
            this.Column = column;
            this.Function = function;
        }

        public Aggregate(Column column, PAAggregationType function, string alias)
            : this(column, function)
        {
            this._alias = alias;
        }

        #region IFrom Members

        public StringBuilder GetFrom()
        {
            StringBuilder sb = new StringBuilder(50);

            // to know whether or not to use 'DISTINCT' or <aggsum/avg> we are checking column IDs
            if (this.Column.ID == PAColumnAttributes.CustomFieldId.ID || this.Function == PAAggregationType.Count)
            {
                // The custom field id column is always counted distinct, whatever function was
                // requested, as is an explicit Count; e.g. Sum over the custom field id still
                // yields " COUNT(DISTINCT expr)".
                sb.Append(" COUNT(DISTINCT " + GetColumnAlias() + ")");
            }
            else
            {
                // Reached for every function other than Count; anything that is not Average falls
                // to the default branch and is summed.
                string aggFunction = string.Empty;
                switch (this.Function)
                {
                    case PAAggregationType.Average:
                        // ISNULL turns the NULL that AVG returns for a group with no non-null
                        // values into 0.
                        aggFunction = "ISNULL(AVG(" + GetColumnAlias() + "),0)";
                        break;
                    default:
                        string okToSumColumn = GetColumnAlias();

                        // Cost values are cast to DECIMAL(18,2) before summing, so the sum is
                        // taken over two-decimal values.
                        if (this.Column.ID == PAColumnAttributes.Cost.ID)
                        {
                            okToSumColumn = "CAST(" + okToSumColumn + " AS DECIMAL(18,2))";
                        }

                        aggFunction = String.Format("ISNULL(SUM({0}),0)", okToSumColumn);
                        break;
                }
                // The leading space separates the aggregate from whatever text precedes it in the
                // select list.
                sb.Append(" " + aggFunction);
            }

            if (this._alias != null)
            {
                sb.Append(" " + AS_KEYWORD + " ");
                sb.Append(this._alias);
            }

            return sb;
        }

        private string GetColumnAlias()
        {
            // JobCountColumn sources have no plain column to aggregate, so their CASE expression
            // is used instead.
            if (this.Column.Source is JobCountColumn)
            {
                JobCountColumn jobCountCol = (JobCountColumn)this.Column.Source;
                // The CASE expression is cast to nvarchar(max) before being passed to the
                // aggregate function.
                return "CAST(" + jobCountCol.GetCaseExpression() + " as nvarchar(max))";
            }
            else
            {
                return this.Column.Source.ResultKey;
            }
        }

        public Column Column { get; private set; }

        #endregion

        public PAAggregationType Function { get; private set; }
    }
}
