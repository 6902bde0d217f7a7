using System.Collections.Generic;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// A WHERE clause which evaluates whether a column contains a substring.
    /// </summary>
    internal class Like : BaseRestriction
    {
        private readonly Column _column;
        private readonly object _value;

        /// <summary>
        /// Create a new like WHERE clause.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="value"></param>
        public Like(Column column, object value)
        {
            // The parameter name is built only from the table and column. Two Like clauses on the
            // same column share one name, and a Conjunction of them fails in ToDictionary on the
            // duplicate key.
            _column = column;
            _value = value;
        }

        /// <summary>
        /// Gets a list of parameter name and value mappings for the WHERE clause.
        /// </summary>
        /// <remarks>
        /// The WHERE clause text, contains tokens (parameters) which reference values contained in the collection.
        /// </remarks>
        public override Dictionary<string, object> NamedParameters
            => new Dictionary<string, object>() { { GetParameterName("value"), _value } };

        /// <summary>
        /// Gets the columns whose data is analysed and filtered by the WHERE clause.
        /// </summary>
        public override List<Column> RequiredColumns => new List<Column>() { _column };

        /// <summary>
        /// Gets the unique name of the WHERE Clause.
        /// </summary>
        protected override string RestrictionIdentifer => $"Like_{_column.Table.Name}_{_column.Name}";

        /// <summary>
        /// Gets the SQL WHERE clause text that analyses and filters the SQL columns.
        /// </summary>
        /// <returns></returns>
        public override StringBuilder GetRestriction()
        {
            StringBuilder restriction = new StringBuilder();

            // Renders as (T.C LIKE :Like_T_C_value). The value is bound as is, so any wildcard
            // characters must already be in it.
            restriction.AppendFormat("({0} LIKE {1})", GetFullyQualifiedColumnName(_column), GetParameterName("value"));

            return restriction;
        }
    }
}
