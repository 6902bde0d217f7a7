// The checks of a task's settings that the directory user importer calls and no part declares: a
// value checked for its kind of error, a result naming the value it refused, a valid result, and the
// error texts by resource set and key.
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    public partial class ValidateResult
    {
        /// <summary>
        /// A failed check of the named value: one error on it, saying that it is missing (IsNull)
        /// or not valid.
        /// </summary>
        public ValidateResult(string name, object value, ValidationErrorType errorType)
        {
            AddError(errorType == ValidationErrorType.IsNull ? name + " is required." : name + " is not valid.", name, errorType);
        }

        public bool HasError => !Success;

        /// <summary>A successful result (Passed under the name the user importer calls).</summary>
        public static ValidateResult ValidState()
        {
            return Passed();
        }
    }

    public static class Check
    {
        /// <summary>
        /// A result with the message as its error when the value fails the check (IsNull: null, or
        /// a text of only white space), else a result without errors.
        /// </summary>
        public static ValidateResult IfVarIsInvalid(string message, object value, ValidationErrorType errorType)
        {
            var result = new ValidateResult();
            if (errorType == ValidationErrorType.IsNull && (value == null || (value is string text && string.IsNullOrWhiteSpace(text))))
                result.AddError(message, "", errorType);
            return result;
        }
    }
}

namespace BrareTra.RALNOTEC.Globalization
{
    public static class LocalizedStrings
    {
        private static readonly Dictionary<string, string> ErrorMessages = new Dictionary<string, string>
        {
            { "PARAM_REQUIRED", "{0} is required." },
        };

        /// <summary>
        /// The text of the key in the resource set; an unknown key is its own text.
        /// </summary>
        public static string Resolve(string resourceSet, string key)
        {
            return resourceSet == "ErrorMessages" && ErrorMessages.TryGetValue(key, out var text) ? text : key;
        }
    }
}
