    using BrareTra.RALNOTEC.Models;
    using System.Text;

    namespace BrareTra.RALNOTEC.JobQueryBuilder
    {
        /// <summary>
        /// Contains a single GROUP BY query component.
        /// </summary>
        internal class GroupBy : IGroupBy
        {
            internal static GroupBy Instance;
            /// <summary>
            /// The column to group by.
            /// <example><![CDATA[QueryKey = 'Username'; ResultKey = 'Username']]></example>
            /// </summary>
            public Column Column { get; private set; }

            private bool _queryKeyIsResultKey = true;

            #region Field Templates
            /// <summary>
            /// Template for Grouping by a column name
            /// "[{0}].[{1}]"
            /// </summary>
            private readonly string FieldTemplate;

            /// <summary>
            /// Template for Grouping by a column name with a constant value
            /// "{0}" ['?']
            /// </summary>
            private readonly string ConstantField;
            #endregion

            /// <summary>
            /// Creates a new GROUP BY SQL query component.
            /// </summary>
            /// <param name="column">The column to group by.</param>
            /// <param name="groupByAlias">Whether to group by the result key of the column.</param>
            public GroupBy(Column column, bool groupByAlias = false)
            {
                Column = column;

                // The flag starts as true and this only sets it to true again, so groupByAlias has
                // no effect on the output.
                if (groupByAlias && !string.IsNullOrWhiteSpace(column.ResultKey))
                    _queryKeyIsResultKey = true;
            }

            /// <summary>
            /// Returns an SQL string of column name with the GROUP BY SQL query component.
            /// </summary>
            /// <returns>An SQL string of column name to Group By.</returns>
            public StringBuilder GetGroupBy()
            {
                // Groups by the query expression, not the select alias, because SQL Server does
                // not accept SELECT aliases in GROUP BY.
                return new StringBuilder(Column.QueryKey);
            }
        }
    }
