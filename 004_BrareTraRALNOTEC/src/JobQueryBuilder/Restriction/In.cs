/*
 * Builds a SQL IN list for one column, using one named parameter per list element so that no
 * values are written into the SQL text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder.Restriction
{
    class In : BaseRestriction
    {
        private readonly Column columnToMatch;
        private readonly List<object> matchList;
        public In(Column column, List<object> matchList)
        {
            columnToMatch = column;
            this.matchList = matchList;
        }

        public override Dictionary<string, object> NamedParameters
        {
            get 
            {
                Dictionary<string, object> namedParams = new Dictionary<string, object>();

                for (int i = 0; i < matchList.Count; i++)
                {
                    // Each value is sent as its ToString() text. Keys are numbered by list
                    // position, so a two-item list on namespace value 2 and column id 5 gives
                    // @2_5_IN_0 and @2_5_IN_1.
                    namedParams.Add("@" + RestrictionIdentifer + "_" + i
                                    , matchList[i].ToString());
                }

                return namedParams; 
            }
        }

        public override List<Column> RequiredColumns
        {
            get { return new List<Column> { columnToMatch }; }
        }

        protected override string RestrictionIdentifer
        {
            get { return ((int)columnToMatch.ColumnNamespace) + "_" + columnToMatch.ColumnId + "_IN"; }
        }

        public override StringBuilder GetRestriction()
        {
            StringBuilder restriction = new StringBuilder();
            restriction.Append(columnToMatch.ColumnName + " IN (");

            for (int i = 0; i < matchList.Count; i++)
            {
                restriction.Append("@" + RestrictionIdentifer + "_" + i);

                // A comma follows every placeholder except the last. An empty list produces the
                // text IN () with no parameters.
                if (i + 1 != matchList.Count)
                    restriction.Append(", ");
            }

            restriction.Append(")");

            return restriction;
        }
    }
}
