using System.Collections.Generic;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Parameter names take the form "@{identifier}_{name}"; two restrictions with the same
    /// identifier and column name yield the same parameter name.
    /// </summary>
    abstract class BaseRestriction : IRestriction
    {
        protected string GetFullyQualifiedColumnName(Column column)
        {
            // Produces "Table.Column", e.g. "Jobs.Owner", so the column stays unambiguous across
            // joined tables.
            return $"{column.Table.Name}.{column.Name}";
        }

        /// <summary>
        /// Used to prefix all parameters that are added. Perfixing avoids conflicts when used with multiple JOINS to the same table, (e.g. Printers as PrinterSource, and Printers as PrinterDestination)
        /// </summary>
        /// <param name="parameterName">The name of the parameter</param>
        /// <returns>The name of the parameter prefixed it ths ID of the class</returns>
        protected string GetParameterName(string parameterName)
        {
            // For identifier "Lk" and parameter "Owner" this returns "@Lk_Owner".
            return $"@{RestrictionIdentifer}_{parameterName}";
        }

        /// <summary>
        /// A name for this specific restriction. Used to create the prefix for parameters name so they don’t overlap with other restrictions
        /// </summary>
        protected abstract string RestrictionIdentifer { get; }

        public abstract Dictionary<string, object> NamedParameters { get; }

        public abstract List<Column> RequiredColumns { get; }

        public abstract StringBuilder GetRestriction();
    }
}
