/*
 * Builds one SQL comparison condition of the form table.alias operator @parameter and supplies the
 * compared value as a named parameter. GetRestriction and NamedParameters both build the parameter
 * name from RestrictionIdentifer plus the column's Type, so the SQL placeholder and the dictionary
 * key match only while both read the same identifier.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BrareTra.RALNOTEC.JobQueryBuilder.Restriction
{
  internal class Comparison : BaseRestriction
  {
    internal enum ComparisonType
    {
      Equal = 0,
      NotEqual = 1,
      Less = 2,
      LessOrEqual = 3,
      Greater = 4,
      GreaterOrEqual = 6
    }

    private readonly Column _column;
    private readonly ComparisonType _comparison;
    private readonly Object _value;

    public Comparison(Column column, Object value, ComparisonType comparison)
    {
      _column = column;
      _comparison = comparison;
      _value = value;
    }

    public override Dictionary<string, object> NamedParameters
    {
      get
      {
        // Holds exactly one entry; for a column whose Type is X, the key is the identifier
        // followed by X, and the SQL text names it with a leading @.
        return new Dictionary<string, object> { { string.Format(@"{0}{1}", RestrictionIdentifer, _column.Type), _value } };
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
        return Ticks + @"_comparison_";
      }
    }

    public override StringBuilder GetRestriction()
    {
      string operation = GetComparisonString();
      return new StringBuilder(String.Format(@"{0}.{1} {2} @{3}{4} ", _column.Table, _column.Alias, operation, RestrictionIdentifer, _column.Type));
    }

    private string GetComparisonString()
    {
      // Maps each of the six enum members to its SQL operator.
      switch (_comparison)
      {
        case ComparisonType.Equal:
          return "=";
        case ComparisonType.NotEqual:
          return "<>";
        case ComparisonType.Less:
          return "<";
        case ComparisonType.LessOrEqual:
          return "<=";
        case ComparisonType.Greater:
          return ">";
        case ComparisonType.GreaterOrEqual:
          return ">=";
        // Any value outside the named members falls back to equality.
        default:
          return "=";
      }
    }
  }
}
