using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// A WHERE clause which conjuncts two expressions with either a logical AND or logical OR.
    /// </summary>
    internal class Conjunction : BaseRestriction
    {
        /// <summary>
        /// Defines the operation used when conjuncting many expressions.
        /// </summary>
        internal enum ConjunctionType
        {
            And,
            Or
        }

        private readonly ConjunctionType _type;
        private readonly List<IRestriction> _restrictions;

        /// <summary>
        /// Create a new conjunction (AND or OR) of SQL WHERE clause expressions.
        /// </summary>
        /// <param name="restrictions"></param>
        /// <param name="conjuction"></param>
        public Conjunction(List<IRestriction> restrictions, ConjunctionType conjuction)
        {
            // The list is kept as given, not copied, so later changes by the caller show up in the
            // parameters, columns and identifier.
            _restrictions = restrictions;
            _type = conjuction;
        }

        /// <summary>
        /// Gets a list of parameter name and value mappings for the WHERE clause.
        /// </summary>
        /// <remarks>
        /// The WHERE clause text, contains tokens (parameters) which reference values contained in the collection.
        /// </remarks>
        public override Dictionary<string, object> NamedParameters => _restrictions
                            .SelectMany(r =>
                                        r.NamedParameters)
                            .ToDictionary(p =>
                                        p.Key,
                                        p =>
                                        p.Value);

        /// <summary>
        /// Gets the columns whose data is analysed and filtered by the WHERE clause.
        /// </summary>
        public override List<Column> RequiredColumns => _restrictions
                            .SelectMany(r =>
                                        r.RequiredColumns)
                            .ToList();

        /// <summary>
        /// Gets the unique name of the WHERE Clause.
        /// </summary>
        protected override string RestrictionIdentifer => $"{_type}_{_restrictions.Count}";

        /// <summary>
        /// Gets the SQL WHERE clause text that analyses and filters the SQL columns.
        /// </summary>
        /// <returns></returns>
        public override StringBuilder GetRestriction()
        {
            StringBuilder restriction = new StringBuilder();

            // Any value other than And renders as OR.
            string op = _type == ConjunctionType.And
                    ? "AND"
                    : "OR";

            // Every restriction is rendered, joined by the operator. Each side is already
            // parenthesised, and the outer parentheses keep mixed AND/OR nesting unambiguous.
            restriction.Append($"({string.Join($" {op} ", _restrictions.Select(r => r.GetRestriction()))})");

            return restriction;
        }
    }
}
