using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>A column a report template's query returns; a column without a name is invalid.</summary>
    public class ReportQueryColumn
    {
        public string Name { get; set; }

        public ValidateResult Validate(string message)
        {
            return new ValidateResult(!string.IsNullOrWhiteSpace(Name), message);
        }
    }

    /// <summary>A filter on one of the query's columns, by the column's name.</summary>
    public class ReportQueryFilter
    {
        public string Name { get; set; }
    }
}
