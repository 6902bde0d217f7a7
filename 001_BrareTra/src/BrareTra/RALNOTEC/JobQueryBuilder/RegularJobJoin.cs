    using System.Text;

    namespace BrareTra.RALNOTEC.JobQueryBuilder
    {
        /// <summary>
        /// Contains a single join part of the query.
        /// </summary>
        internal class RegularJobJoin : IJoin
        {
            /// <summary>
            /// Reference to table that this join is for, for example LEFT JOIN PAC.JobIPData
            /// </summary>
            public Table Table { get; private set; }

            internal static RegularJobJoin Instance;
            /// <summary>
            /// The template of the join statement.
            /// <example><![CDATA["LEFT JOIN [PAC].[JobIPData] ON [PAC].[Job].[JobID] = [PAC].[JobIPData].[JobID]"]]></example>
            /// </summary>
            private readonly string SQLTemplate;

            /// <summary>
            /// Creates a new Regular Job Join.
            /// </summary>
            /// <param name="table">The table that this join will be applied to.</param>
            public RegularJobJoin(Table table)
            {
                Table = table;
                // The table, under its alias, joins the job table on its JoinOnColumn, matched to the
                // job's JoinToColumn (the same name when none is given).
                SQLTemplate = $" LEFT JOIN {{0}} {table.Alias} ON {table.Alias}.{table.JoinOnColumn} = {TableDefinitions.JobTable.Alias}.{table.JoinToColumn ?? table.JoinOnColumn}";
            }

            /// <summary>
            /// The output equivalent of this SQL join query.
            /// <example><![CDATA[LEFT JOIN [PAC].[JobIPData] ON [PAC].[Job].[JobID] = [PAC].[JobIPData].[JobID]]]></example>
            /// </summary>
            public StringBuilder GetJoin()
            {
                // The Charge table is matched case-insensitively in both bracketed and dotted
                // spelling. Both branches produce the same text, with the table name as {0}.
                if (Table.TableName.Equals("[PAC].[Charge]", System.StringComparison.InvariantCultureIgnoreCase)
                    || Table.TableName.Equals("PAC.Charge", System.StringComparison.InvariantCultureIgnoreCase))
                    return new StringBuilder(string.Format(SQLTemplate, Table.TableName));
                else
                    return new StringBuilder(string.Format(SQLTemplate, Table.TableName));
            }
        }
    }
