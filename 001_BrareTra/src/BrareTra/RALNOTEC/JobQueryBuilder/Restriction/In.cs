/*
 * Builds a SQL IN condition that matches a column against a list of values, with one named
 * parameter for each list element. Each name joins the identifier, the column's Type and the
 * element's index, so for Type X and three values the SQL reads table.alias IN (@idX0, @idX1,
 * @idX2) ending in a space, with id standing for the identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrareTra.RALNOTEC.JobQueryBuilder.Operators;

namespace BrareTra.RALNOTEC.JobQueryBuilder.Restriction
{
    internal class In : BaseRestriction
    {
        private readonly Column _column;
        private readonly List<Object> _matchList;

        public In(Column column, List<Object> matchList)
        {
            this._column = column;

            this._matchList = matchList;
        }

        public override Dictionary<string, object> NamedParameters
        {
            get
            {
                var parameters = new Dictionary<string, object>();
                // A null list yields no parameters, which fits the condition GetRestriction
                // returns for that case.
                if (_matchList == null)
                {
                    return parameters;
                }
                var identifier = RestrictionIdentifer;
                // Indexes match those in GetRestriction, so each key pairs with one placeholder.
                for (int i = 0; i < _matchList.Count; i++)
                {
                    parameters.Add(string.Format(@"{0}{1}{2}", identifier, _column.Type, i), _matchList[i]);
                }
                return parameters;
            }
        }

        public override List<Column> RequiredColumns
        {
            get
            {
                return new List<Column> { _column };
            }
        }

        protected override string RestrictionIdentifer
        {
            get
            {
                return Ticks + @"_in_";
            }
        }

        public override StringBuilder GetRestriction()
        {
            if (_matchList == null || _matchList.Count == 0)
            {
                // A null or empty list gives a condition that no row meets, so no empty IN list is
                // ever written.
                return new StringBuilder(@"1 = 0 ");
            }

            var identifier = RestrictionIdentifer;
            var names = new List<string>();
            for (int i = 0; i < _matchList.Count; i++)
            {
                names.Add(string.Format(@"@{0}{1}{2}", identifier, _column.Type, i));
            }
            return new StringBuilder(String.Format(@"{0}.{1} IN ({2}) ", _column.Table, _column.Alias, string.Join(", ", names)));
        }
    }
}
