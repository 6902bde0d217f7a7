/*
 * Combines several restrictions into one SQL condition joined by AND or OR. The constructor
 * rejects a null or empty list; the two properties and GetRestriction then gather the children's
 * parameters, columns and SQL text in list order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    class Conjunction : BaseRestriction
    {
        /// <summary>
        /// The enum member name is upper-cased and used as the SQL keyword, so And becomes AND and
        /// Or becomes OR; renaming a member changes the SQL.
        /// </summary>
        private readonly ConjunctionType _conjuction;
        private readonly List<IRestriction> _restrictions;

        public Conjunction(List<IRestriction> restrictions, ConjunctionType conjuction)
        {
            //Fail early if we don’t have any restrictions
            if (restrictions == null)
            {
                throw new System.ArgumentNullException("restrictions");
            }

            if (restrictions.Count == 0)
            {
                throw new System.ArgumentOutOfRangeException("restrictions");
            }

            _restrictions = restrictions;
            _conjuction = conjuction;
        }

        public override Dictionary<string, object> NamedParameters
        {
            get
            {
                var dic = new Dictionary<string, object>();
                // Children's parameters are merged into one dictionary. Add throws if two children
                // produce the same key, such as two Like restrictions on columns with the same
                // name, which both yield @Lk_Name.
                foreach (var kvp in _restrictions.SelectMany(r => r.NamedParameters))
                {
                    dic.Add(kvp.Key, kvp.Value);
                }

                return dic;
            }
        }

        public override List<Column> RequiredColumns
        {
            get
            {
                // Columns are concatenated in list order and duplicates are kept.
                return _restrictions.SelectMany(r => r.RequiredColumns).ToList();
            }
        }

        /// <summary>
        /// Children name their own parameters, so this identifier is not used for any key here.
        /// </summary>
        protected override string RestrictionIdentifer => nameof(Conjunction);

        public override StringBuilder GetRestriction()
        {
            // Each child is wrapped in parentheses, so nested conjunctions keep their grouping;
            // And over two Like children gives (T.A LIKE @Lk_A) AND (T.B LIKE @Lk_B).
            var sql = new StringBuilder();
            //For each restiction, add it to the set in parenthesis joined by the conjunction

            return sql.Append(string.Join($" {_conjuction.ToString().ToUpper()} ", _restrictions.Select(r => $"({r.GetRestriction()})")));
        }

        internal enum ConjunctionType
        {
            And,
            Or
        }
    }
}
