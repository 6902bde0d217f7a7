using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    // What the job query's other parts read that no part holds: the group membership restriction's column, the
    // custom field join's job columns and the function call's name, table and parameters.

    internal partial class Column
    {
        /// <summary>A column named by its table's query type and its own (Groups.GroupId).</summary>
        public Column(PAQueryType t, PAQueryColumn col)
            : this(new Table(t.ToString(), t.ToString(), col.ToString()), t + "." + col, PAColumnType.Integer)
        {
        }
    }

    public partial class Table
    {
        /// <summary>The job columns read from this table.</summary>
        internal List<Column> JobColumns => ColumnDefinitions.Job.UserAccessibleColumns.Where(c => Equals(c.Table, this)).ToList();
    }

    internal abstract partial class FunctionColumn
    {
        /// <summary>The SQL function called.</summary>
        public string FunctionName => _functionCall;

        /// <summary>The table the function is called on.</summary>
        public string TableName => Table?.Name;

        public object[] Parameters { get; protected set; } = new object[0];

        /// <summary>The parameters as the call lists them.</summary>
        public string FunctionParameters => string.Join(",", Parameters);
    }
}

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>The tables a query column is named by.</summary>
    public enum PAQueryType
    {
        Groups
    }

    /// <summary>The columns a query column is named by.</summary>
    public enum PAQueryColumn
    {
        GroupId
    }
}
