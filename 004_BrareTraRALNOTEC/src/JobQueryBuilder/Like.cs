/*
 * Builds a LIKE condition that matches a column containing the value anywhere. The SQL text only
 * refers to a parameter, and NamedParameters supplies that parameter's value wrapped in percent
 * signs.
 */
using System.Collections.Generic;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    class Like : BaseRestriction
    {
        private readonly Column _column;
        private readonly object _value;

        public Like(Column column, object value)
        {
            if (column == null)
            {
                throw new System.ArgumentNullException(nameof(column));
            }

            // Null is rejected because the value is interpolated into the pattern later.
            if (value == null)
            {
                throw new System.ArgumentNullException(nameof(value));
            }

            _column = column;
            _value = value;
        }

        public override Dictionary<string, object> NamedParameters
        {
            get
            {
                // The value is turned into its string form and wrapped, so 42 becomes %42%. The
                // key, for example @Lk_Name, matches the one GetRestriction writes.
                return new Dictionary<string, object>()
                {
                    { GetParameterName(_column.Name), $"%{_value}%" }
                };
            }
        }

        public override List<Column> RequiredColumns
        {
            get
            {
                return new List<Column>()
                {
                    _column
                };
            }
        }

        protected override string RestrictionIdentifer => "Lk";

        public override StringBuilder GetRestriction()
        {
            // Gives, for example, Printers.Name LIKE @Lk_Name. The table qualifies the column in
            // the SQL but not in the parameter key.
            return new StringBuilder($"{GetFullyQualifiedColumnName(_column)} LIKE {GetParameterName(_column.Name)}");
        }
    }
}
