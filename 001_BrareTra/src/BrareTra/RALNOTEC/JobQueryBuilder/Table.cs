namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Describes one table in a job query with its alias and join columns; used as a value for
    /// equality and hashing.
    /// </summary>
    public partial class Table
    {
        // The tables the job builders name: the job, its user, and the groups of the job's user.
        internal static readonly Table Jobs = TableDefinitions.JobTable;
        internal static readonly Table Payusers = TableDefinitions.UserTable;
        internal static readonly Table UserGroup = new Table("GroupMember", "ug", "ObjectId", "UserId");
        internal static readonly Table JobGroups = new Table("GroupMember", "jg", "ObjectId", "UserId");

        public Table(string name, string alias, string joinOn, string joinTo = null)
        {
            Name = name;
            Alias = alias;
            JoinOnColumn = joinOn;
            JoinToColumn = joinTo;
        }

        /// <summary>
        /// Gets or sets the table Name.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The table's name as joins write it.
        /// </summary>
        public string TableName => Name;

        /// <summary>
        /// The table as columns and restrictions name it: its alias (the FROM clause and joins declare it).
        /// </summary>
        public override string ToString()
        {
            return Alias ?? Name;
        }

        /// <summary>
        /// Gets or sets the table SQL Alias.
        /// </summary>
        public string Alias
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the column on which this table joins onto another table.
        /// </summary>
        public string JoinOnColumn
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the column name in the other table that this table joins on.
        /// </summary>
        public string JoinToColumn
        {
            get;
            set;
        }

        /// <summary>
        /// Determines if this instance is equal to the specified object.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as Table);
        }

        /// <summary>
        /// Determines if this instance is equal to the other table.
        /// </summary>
        public bool Equals(Table other)
        {
            // Name, Alias and JoinOnColumn must be non-null, or Equals throws; JoinToColumn may be
            // null, and two nulls count as equal.
            return other != null &&
                   other.Name.Equals(Name) &&
                   other.Alias.Equals(Alias) &&
                   other.JoinOnColumn.Equals(JoinOnColumn) &&
                   Equals(other.JoinToColumn, JoinToColumn);
        }

        public override int GetHashCode()
        {
            // Combines the same four fields as Equals, so equal tables hash alike. A null
            // JoinToColumn adds 0.
            int hash = 23;
            hash = hash * 31 + Name.GetHashCode();
            hash = hash * 31 + Alias.GetHashCode();
            hash = hash * 31 + JoinOnColumn.GetHashCode();
            hash = hash * 31 + (JoinToColumn == null ? 0 : JoinToColumn.GetHashCode());

            return hash;
        }
    }
}
