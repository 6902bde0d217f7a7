    using System;
    using BrareTra.RALNOTEC.Models;
    using System.Text;

    namespace BrareTra.RALNOTEC.JobQueryBuilder
    {
        /// <summary>
        ///  Contains a single aggregation query statement
        /// </summary>
        internal class Aggregate : JobQueryBuilder.IFrom
        {
            /// <summary>
            /// Shared static slot for the type. Nothing in this class assigns or reads it.
            /// </summary>
            internal static Aggregate Instance;

            private string _alias;

            #region Field Template
            /// <summary>
            /// An Aggregate query that uses an Alias for the Column.
            /// "{0}( {1} ) AS [{2}]"
            /// </summary>
            private readonly string FieldAliasTemplate = "{0}( {1} ) AS [{2}]";

            /// <summary>
            /// An Aggregate query that uses an automatically generated alias.
            /// </summary>
            private readonly string FieldAutoAliasTemplate;

            /// <summary>
            /// An Aggregate query that uses a specified alias that is a valid SQL identifier.
            /// </summary>
            private readonly string FieldAliasTemplateWithValidIdentifier;

            /// <summary>
            /// An Aggregate query that uses the unaliased name of a Column.
            /// "{0}( {1} )"
            /// </summary>
            private readonly string FieldTemplate = "{0}( {1} )";

            /// <summary>
            /// "WITH (NOLOCK)" table hint.
            /// </summary>
            private readonly string WITHNOLOCK;
            #endregion

            /// <summary>
            /// The column that the aggregate function is applied to.
            /// <example><code><![CDATA[new Aggregate ( new Column ("FirstName", TableJob), "Avg" )]]></code></example>
            /// </summary>
            public Column Column { get; private set; }

            public Table TableType => Column.Table;

            /// <summary>
            /// An SQL aggregate function that is going to be applied to a column.
            /// Like 'Sum', 'Avg', 'Max', 'Min', 'Count', etc.
            /// <example><code><![CDATA[new Aggregate ( new Column ("FirstName", TableJob), "Avg" )]]></code></example>
            /// </summary>
            public PAAggregationType Function { get; private set; }
            /// <summary>
            /// Creates a new aggregate function statement that uses the PAC.JobAccounting column information.
            /// <example>
            /// <example>new Aggregate ( "Pages", PAAggregationType.Sum )</example>
            /// </example>
            /// </summary>
            /// <param name="column">A column for the job table. Should be provided as the actual table name of the column.</param>
            /// <param name="function">An SQL Aggregate function that will be applied to a column</param>
            public Aggregate(Column column, PAAggregationType function)
            {
                // No alias is stored here, so _alias stays null for aggregates built this way.
                Column = column;
                Function = function;
            }

            /// <summary>
            /// Creates a new aggregate function statement that uses the PAC.JobAccounting column information.
            /// <example>
            /// <example>new Aggregate ( "Pages", "SUM" )</example>
            /// </example>
            /// </summary>
            /// <param name="column">A column for the job table. Should be provided as the actual table name of the column.</param>
            /// <param name="function">An SQL Aggregate function that will be applied to a column</param>
            /// <param name="alias">The alias of the aggregated column.</param>
            public Aggregate(Column column, PAAggregationType function, string alias)
            {
                Column = column;
                Function = function;
                // The SQL built below takes this alias in place of Column.ResultKey.
                this._alias = alias;
            }

            /// <summary>
            /// Returns the SQL generated from this Aggregate function.
            /// </summary>
            /// <returns>SQL containing the aggregate function and the column.</returns>
            public StringBuilder GetFrom()
            {
                // A new builder is returned on every call, so a caller can append to it without
                // changing later results.
                return new StringBuilder(_getAggregationString());
            }

            private string _getAggregationString()
            {
                // Placeholders are {0} the SQL function (Average is AVG, the others their enum
                // member name in capitals); {1} the column's QueryKey; {2} the alias, else its
                // ResultKey, as the bracketed alias. Example: Sum over QueryKey "PAC.Job.Pages"
                // gives "SUM( PAC.Job.Pages ) AS [PAC.Job.Pages]". An alias that contains "]" is
                // inserted here without escaping.
                return String.Format(
                    FieldAliasTemplate
                    , Function == PAAggregationType.Average ? "AVG" : Function.ToString().ToUpperInvariant()
                    , Column.QueryKey
                    , _alias ?? Column.ResultKey
                    );
            }
        }
    }
