using System.Collections.Generic;
using System.Linq;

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

        public List<ValidationItem> Messages => ValidationMessages;

        public bool HasWarning => _errorList.Any(e => e.ErrorType == ValidationErrorType.Warning);

        /// <summary>The result's state is Failed.</summary>
        public bool HasAlarm()
        {
            return State == PAMessageState.Failed;
        }

        /// <summary>The errors as an HTML list, each message encoded.</summary>
        public string GetHtml()
        {
            return "<ul>" + string.Concat(_errorList.Select(e => "<li>" + System.Net.WebUtility.HtmlEncode(e.Message) + "</li>")) + "</ul>";
        }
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
