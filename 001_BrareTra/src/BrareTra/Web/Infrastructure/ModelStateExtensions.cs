using System;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    public static class ModelStateExtensions
    {
        /// <summary>
        /// Shows the exception's message at the field; a warning is shown the same way as an error.
        /// </summary>
        public static void AddModelError(this ModelStateDictionary modelState, Exception exception, ValidationErrorType type, string key)
        {
            modelState.AddModelError(key, exception.Message);
        }

        /// <summary>
        /// Shows each error of the result at the key.
        /// </summary>
        public static void AddModelError(this ModelStateDictionary modelState, string key, ValidateResult result)
        {
            foreach (var error in result.Errors)
                modelState.AddModelError(key, error.Message);
        }

        /// <summary>
        /// The message of the first error (the text given when that error has none, as a value
        /// that could not be bound); null when there is no error.
        /// </summary>
        public static string FirstValidationError(this ModelStateDictionary modelState, string messageWithoutText)
        {
            var error = modelState.Values.SelectMany(v => v.Errors).FirstOrDefault();
            if (error == null)
                return null;
            return string.IsNullOrEmpty(error.ErrorMessage) ? messageWithoutText : error.ErrorMessage;
        }
    }
}
