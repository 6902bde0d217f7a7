    using System.Text;
    using BrareTra.RALNOTEC.Models;

    namespace BrareTra.RALNOTEC.JobQueryBuilder
    {
        /// <summary>
        /// Contains a single selection query statement.
        /// </summary>
        internal class Select : ISelect
        {
            internal static Select Instance;
            /// <summary>
            /// The column that is being selected.
            /// <example>It should be queryed with the actual table  name (PAC.Job).</example>
            /// </summary>
            public Column Column { get; private set; }

            public Table TableType => Column.Table;

            /// <summary>
            /// The name the column is selected under (its job column's key).
            /// </summary>
            public string Alias { get => _alias; set => _alias = value; }

            public ColumnDefinition ColumnDefinition { get; set; }

            /// <summary>
            /// Strips one pair of outer brackets, then doubles every "]" so the name can sit inside
            /// [ ]. Example: "[a]b]" becomes "a]b", then "a]]b". The length check keeps a lone "["
            /// or "]" from being cut to a negative length.
            /// </summary>
            string _escapeColumnAlias(string columnname)
            {
                if (columnname.Length >= 2 && columnname.StartsWith("[") && columnname.EndsWith("]"))
                    columnname = columnname.Substring(1, columnname.Length - 2);

                return columnname.Replace("]", "]]");
            }
            string _selectColumn(Column column)
            {
                // The order matters. An explicit alias wins first, then report-parameter columns
                // are left bare, and everything else is aliased by its ResultKey. IsAggregable is
                // always false, so an alias on a non-Fieldcoding column reaches the last branch,
                // where ResultKey already holds that alias.
                if (column.IsAggregable && this._alias != null)
                    return $"{column.QueryKey} AS [{_escapeColumnAlias(this._alias)}]";
                    // Workaround for Field Coding
                else if (column.ColumnType == Models.Enums.PAColumnType.Fieldcoding && this._alias != null)
                    return $"{column.QueryKey} AS [{_escapeColumnAlias(this._alias)}]";
                // Special case
                else if (column.Attributes == PAJobColumnAttributes.ReportParameterMulti || column.Attributes == PAJobColumnAttributes.ReportParameterSingleSelect)
                    return column.QueryKey;
                // Most columns end up here initially
                else if (column.Attributes != PAJobColumnAttributes.ReportParameterMulti && column.Attributes != PAJobColumnAttributes.ReportParameterSingleSelect)
                    return $"{column.QueryKey} AS [{_escapeColumnAlias(column.ResultKey)}]";

                return column.QueryKey;
            }
            public Select(Column column)
            {
                Column = column;
            }

            public string _alias;
            public Select(Column column, string alias)
            {
                Column = column;
                this._alias = alias;
            }

            /// <summary>
            /// Returns the output form this SQL query part.
            /// <example><![CDATA[Output = [PAC.Job].[Username] AS [Username]]]></example>
            /// </summary>
            /// <returns></returns>
            public StringBuilder GetFrom()
            {
                // With an alias, the column is swapped for an AliasedColumn whose ResultKey is the
                // alias. Predefined GUID keys are also remapped to ID columns there.
                if (this._alias != null)
                    return new StringBuilder(_selectColumn(AliasedColumn.CreateFromColumn(this._alias, Column)));
                return new StringBuilder(_selectColumn(Column));
            }
        }
    }
