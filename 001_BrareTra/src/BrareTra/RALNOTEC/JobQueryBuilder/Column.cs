    using System;
    using System.Linq;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Models.Enums;

    namespace BrareTra.RALNOTEC.JobQueryBuilder
    {
        /// <summary>
        /// Contains a query data set.
        /// </summary>
        internal partial class Column
        {
            /// <summary>
            /// Priority is left at 0 when this overload is used.
            /// </summary>
            public Column(Table table, string queryKey, PAColumnType columnType, PAJobColumnAttributes attributes = PAJobColumnAttributes.None)
            {
                Table = table;
                QueryKey = queryKey;
                ColumnType = columnType;
                Attributes = attributes;
            }

            public Column(Table table, string queryKey, PAColumnType columnType, int priority, PAJobColumnAttributes attributes = PAJobColumnAttributes.None)
            {
                Table = table;
                QueryKey = queryKey;
                ColumnType = columnType;
                Priority = priority;
                Attributes = attributes;
            }

            /// <summary>
            /// A column given as literal SQL (a function or an expression), in no table.
            /// </summary>
            public Column(string queryKey) : this(null, queryKey, PAColumnType.String)
            {
            }

            /// <summary>
            /// For the function columns, which set their fields themselves.
            /// </summary>
            protected Column()
            {
            }

            #region Properties

        private static Column Instance;

        /// <summary>
        /// Column used to retrieve the information from the database, this column should be a fully qualified column name. ie: [PAC].[Device].[DeviceModel].
        /// </summary>
        public virtual string ResultKey
            {
                // Reading this property also rewrites QueryKey. Every trailing '#' is removed for
                // good, so "Pages##" becomes "Pages" on the first read. A '#' that is not at the
                // end passes Contains but survives TrimEnd, so "a#b" stays unchanged.
                get
                {
                    // A trailing "#" marks post columns of the right outer join dictionary.
                    if (!string.IsNullOrEmpty(QueryKey) && QueryKey.Contains('#'))
                    {
                        QueryKey = QueryKey.TrimEnd('#');
                    }
                    return QueryKey;
                }
            }

            /// <summary>
            /// The original column selector given.
            /// </summary>
            public string QueryKey { get; protected set; }

            /// <summary>
            /// Returns if the query key is the same as the result key.
            /// </summary>
            public bool IsAggregable => false;

            /// <summary>
            /// The type of this column.
            /// </summary>
            public PAColumnType ColumnType { get; protected set; }

            /// <summary>
            /// The attributes of this column.
            /// </summary>
            public PAJobColumnAttributes Attributes { get; protected set; }

            /// <summary>
            /// The priority that should be applied to this column for sorting or grouping.
            /// </summary>
            public int Priority { get; protected set; }

            /// <summary>
            /// Access to the table that this column belongs to.
            /// </summary>
            public Table Table { get; protected set; }

            /// <summary>
            /// The column's name in its table: the query key without its table prefix ("j.UserId" gives
            /// "UserId", "[PAC].[Job].[UserId]" gives "[UserId]").
            /// </summary>
            public string Name => QueryKey?.Substring(QueryKey.LastIndexOf('.') + 1);

            /// <summary>
            /// The name restrictions write after the table ("Table.Alias").
            /// </summary>
            public string Alias => Name;

            /// <summary>
            /// The name the column factory finds the column by, and its attribute.
            /// </summary>
            public string DefinitionName => Name;
            public PAJobColumnAttributes AttributeID => Attributes;

            /// <summary>
            /// The type of this column (restrictions suffix their parameter names with it).
            /// </summary>
            public PAColumnType Type => ColumnType;

            /// <summary>
            /// The column as SQL text (an order-by writes it): its query key.
            /// </summary>
            public override string ToString()
            {
                return QueryKey;
            }
            #endregion

            #region Equality
            public override bool Equals(object obj)
            {
                if (Equals(obj as Column))
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Only ColumnType and Attributes are compared. Two columns with different keys or
            /// tables count as equal. A null argument returns false.
            /// </summary>
            public bool Equals(Column other)
            {
                var vObj = other as Column;
                if (vObj != null)
                {
                    if (!Equals(ColumnType, vObj.ColumnType))
                        return false;

                    if (!Equals(Attributes, vObj.Attributes))
                        return false;

                    return true;
                }
                return false;
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Reading ResultKey here also trims trailing '#' from QueryKey, so hashing can
                    // change the object. Columns that are equal by Equals can still hash
                    // differently when their keys differ.
                    var hashCode = ResultKey?.GetHashCode() ?? 0;
                    // 397 is an odd prime used to spread the bits. Inside the unchecked block, an
                    // overflowing multiplication wraps instead of throwing.
                    hashCode = (hashCode * 397) ^ (int)ColumnType;
                    hashCode = (hashCode * 397) ^ (int)Attributes;
                    return hashCode;
                }
            }
            #endregion
        }
    }
