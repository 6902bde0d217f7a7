using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A result's state and its messages as the report parameters validate (ParameterDate, ParameterDateRange): a
    /// failed parameter sets the state Failed and adds a message keyed by its name.
    /// </summary>
    public partial class ValidateResult
    {
        public PAMessageState State { get; set; }

        public List<ValidationItem> ValidationMessages { get; } = new List<ValidationItem>();
    }

    public enum PAMessageState
    {
        Success,
        Failed
    }

    /// <summary>A validation message and the key (a parameter's name) it is about.</summary>
    public class ValidationItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
