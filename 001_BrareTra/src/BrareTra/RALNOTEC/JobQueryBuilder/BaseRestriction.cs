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

        private static long _lastTicks;

        /// <summary>
        /// The tick count when this restriction was made, taken once so that its parameter names in
        /// the SQL and in NamedParameters agree; one more than the last when two are made in the
        /// same tick.
        /// </summary>
        protected readonly string Ticks = NextTicks();

        private static string NextTicks()
        {
            long last, next;
            do
            {
                last = System.Threading.Interlocked.Read(ref _lastTicks);
                next = System.Math.Max(System.DateTime.Now.Ticks, last + 1);
            }
            while (System.Threading.Interlocked.CompareExchange(ref _lastTicks, next, last) != last);
            return next.ToString();
        }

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
