/*
 * Builds a single SQL comparison predicate of the form column, operator and named parameter, and
 * supplies the matching parameter value. NamedParameters and GetRestriction both build the
 * parameter name from RestrictionIdentifer, so the placeholder in the SQL text matches the
 * dictionary key. The operator is picked from the ComparisonType given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder.Restriction
{
    class Comparison : BaseRestriction
    {
        #region Fields
        private readonly Column columnToMatch;
        private readonly object columnValue;
        private readonly ComparisonType comparisonType;
        #endregion

        #region Constructors
        public Comparison(Column column, object value, ComparisonType comparison)
        {
            columnToMatch = column;
            columnValue = value;
            comparisonType = comparison;
        }
        #endregion

        #region Overrides
        public override Dictionary<string, object> NamedParameters
        {
            get
            {
                Dictionary<string, object> namedParams = new Dictionary<string, object>();

                // A null value is stored as DBNull.Value so the parameter is sent as SQL NULL
                // rather than left unset. The key carries the leading @ that GetRestriction also
                // writes.
                namedParams.Add("@" + RestrictionIdentifer
                    , columnValue == null ? DBNull.Value : columnValue);

                return namedParams;
            }
        }

        public override List<Column> RequiredColumns
        {
            get { return new List<Column> { columnToMatch }; }
        }

        protected override string RestrictionIdentifer
        {
            get
            {
                // Joins the column namespace as its integer value, the column id and the
                // comparison name. For example, namespace value 2, id 5 and Equal give
                // 2_5__Equal_COMPR.
                return ((int)columnToMatch.ColumnNamespace) + "_" + columnToMatch.ColumnId + "_" + "_" + comparisonType + "_COMPR";
            }
        }

        public override StringBuilder GetRestriction()
        {
            // No space is added after the operator, so for column X the text reads X
            // =@2_5__Equal_COMPR.
            StringBuilder restriction =
                new StringBuilder(columnToMatch.ColumnName)
                .Append(" ")
                .Append(GetComparisonType())
                .Append("@" + RestrictionIdentifer);

            return restriction;
        }
        #endregion

        #region Utilities
        private string GetComparisonType()
        {
            switch (comparisonType)
            {
                case ComparisonType.Equal:
                    return "=";
                case ComparisonType.NotEqual:
                    return "!=";
                case ComparisonType.Less:
                    return "<";
                case ComparisonType.LessOrEqual:
                    return "<=";
                case ComparisonType.Greater:
                    return ">";
                case ComparisonType.GreaterOrEqual:
                    return ">=";
                default:
                    // Reached for any value cast to ComparisonType that is not one of the six
                    // named members.
                    throw new InvalidOperationException("Restricting on unknown comparison type.");
            }
        }
        #endregion

        #region Data Structures
        internal enum ComparisonType
        {
            Equal = 0,              // a == b
            NotEqual = 1,           // a != b
            Less = 2,               // a < b
            LessOrEqual = 3,        // a <= b
            Greater = 4,            // a > b
            GreaterOrEqual = 6      // a >= b
        }
        #endregion
    }

}
