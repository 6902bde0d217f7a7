/*
 * Joins a form's model errors into one space-separated message, using an error's exception message
 * when the error carries no text of its own; an empty list gives an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// A form's model errors as one message.
    /// </summary>
    public static class AceptaErrorList
    {
        public static string ConvertRangeListToString(IEnumerable<ModelError> errors)
        {
            return string.Join(" ", errors.Select(e => string.IsNullOrEmpty(e.ErrorMessage) && e.Exception != null ? e.Exception.Message : e.ErrorMessage));
        }
    }
}
