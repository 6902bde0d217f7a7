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

        /// <summary>
        /// The messages a screen shows for the result (errors with their detail, notes), and the lines
        /// it logged.
        /// </summary>
        public List<ValidationMessage> Messages { get; } = new List<ValidationMessage>();

        public List<string> LogMessages { get; } = new List<string>();

        /// <summary>
        /// The answer for a screen's script: success and the messages (else the errors) as one text;
        /// with failWithStatus a failed result answers with HTTP 400.
        /// </summary>
        public object ToJsonResult(System.Web.HttpResponseBase response, bool failWithStatus)
        {
            if (!Success && failWithStatus)
            {
                response.StatusCode = 400;
                response.TrySkipIisCustomErrors = true;
            }
            var texts = Messages.Select(m => m.Message).Concat(Errors.Select(e => e.Message)).Where(t => !string.IsNullOrEmpty(t));
            return new { success = Success, message = string.Join(" ", texts.Distinct()) };
        }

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

    /// <summary>A message of a result: its text, the detail behind it (an error's answer) and its kind.</summary>
    public class ValidationMessage
    {
        public string Message { get; set; }
        /// <summary>The text (Message), as a screen reads a message's value.</summary>
        public string Value => Message;
        public string StackTrace { get; set; }
        public ValidationMessageType Type { get; set; }
        public ValidationErrorType ErrorType { get; set; }
    }

    public enum ValidationMessageType
    {
        Error,
        Warning,
        Information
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
