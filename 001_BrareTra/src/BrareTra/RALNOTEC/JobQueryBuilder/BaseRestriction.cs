using System.Collections.Generic;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Defines the common union of behaviour applicable to all SQL WHERE clauses.
    /// </summary>
    internal abstract class BaseRestriction : IRestriction
    {
        /// <summary>
        /// Gets the columns whose data is analysed and filtered by the WHERE clause.
        /// </summary>
        public abstract List<Column> RequiredColumns { get; }

        /// <summary>
        /// Gets a list of parameter name and value mappings for the WHERE clause.
        /// </summary>
        /// <remarks>
        /// The WHERE clause text, contains tokens (parameters) which reference values contained in the collection.
        /// </remarks>
        public abstract Dictionary<string, object> NamedParameters { get; }

        /// <summary>
        /// Gets the SQL WHERE clause text that analyses and filters the SQL columns.
        /// </summary>
        /// <returns></returns>
        public abstract StringBuilder GetRestriction();

        /// <summary>
        /// Gets the unique name of the WHERE Clause.
        /// </summary>
        protected abstract string RestrictionIdentifer { get; }

        /// <summary>
        /// Gets the fully qualified name of the column that is analysed by the WHERE clause.
        /// </summary>
        /// <returns></returns>
        protected string GetFullyQualifiedColumnName(Column column)
            => $"{column.Table.Name}.{column.Name}";

        /// <summary>
        /// Gets a parameter name which is consistent across calls to the GetRestriction method.
        /// </summary>
        /// <returns></returns>
        protected string GetParameterName(string parameterName)
            => $":{this.RestrictionIdentifer}_{parameterName}";
    }
}
