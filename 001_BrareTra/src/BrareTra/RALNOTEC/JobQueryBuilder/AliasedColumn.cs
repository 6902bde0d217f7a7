/*
 * Wraps a column so that it keeps its query key but reports a chosen alias as its result key.
 * Select.GetFrom builds one whenever an alias is set, so the SELECT names the column by that
 * alias. For predefined columns, the session and customer GUID keys are replaced on the way by the
 * job table's ComputerID and CustomerID keys.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

    namespace BrareTra.RALNOTEC.JobQueryBuilder
    {
        internal class AliasedColumn : Column
        {
        internal static AliasedColumn Instance;
        public static AliasedColumn CreateFromColumn(string alias, Column source)
        {
            if(source.ColumnType == PAColumnType.Predefined)
            {
                // Matching is exact and case-sensitive and covers the bare, "j." and "PAC.Job."
                // forms of each key; any other predefined key falls through to the plain copy
                // below.
                switch (source.QueryKey)
                {
                    case "j.SessionGUID":
                        return new AliasedColumn("PAC.Job.ComputerID", alias, PAColumnType.Predefined, source.Attributes);
                    case "PAC.Job.SessionGUID":
                        return new AliasedColumn("PAC.Job.ComputerID", alias, PAColumnType.Predefined, source.Attributes);
                    case "SessionGUID":
                        return new AliasedColumn("PAC.Job.ComputerID", alias, PAColumnType.Predefined, source.Attributes);
                    case "CustomerGUID":
                        return new AliasedColumn("PAC.Job.CustomerID", alias, PAColumnType.Predefined, source.Attributes);
                    case "j.CustomerGUID":
                        return new AliasedColumn("PAC.Job.CustomerID", alias, PAColumnType.Predefined, source.Attributes);
                    case "PAC.Job.CustomerGUID":
                        return new AliasedColumn("PAC.Job.CustomerID", alias, PAColumnType.Predefined, source.Attributes);
                    default: break;
                }
            }


            // The copy keeps the source's type and attributes but has no table, since the
            // constructor passes null to the base.
            return new AliasedColumn(source.QueryKey, alias, source.ColumnType, source.Attributes);
            }
            /// <summary>
            /// Creates a column whose result key is the given alias.
            /// </summary>
            /// <param name="queryKey">Query Key, for example "Name" or "j.Timestamp"</param>
            /// <param name="column">Result Key, for example "Job ID" or "Timestamp"</param>
            /// <param name="columnType">The type of the column.</param>
            /// <param name="attributes">The attributes of the column.</param>
            protected AliasedColumn(string queryKey, string column, PAColumnType columnType, PAJobColumnAttributes attributes) : base(null, queryKey, columnType, attributes)
            {
                this._alias = column;
            }

            private readonly string _alias;
            /// <summary>
            /// This replaces the base getter, so its trimming of a trailing "#" from the query key
            /// never runs for an aliased column.
            /// </summary>
            public override string ResultKey => _alias;

        }
    }
