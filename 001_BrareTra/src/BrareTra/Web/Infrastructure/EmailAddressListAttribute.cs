using System;
using System.Text.RegularExpressions;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System.Collections.Generic;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Attribute to validate a semi-colon separated list of email addresses.
    /// http://regexlib.com/REDetails.aspx?regexp_id=942
    /// </summary>
    /// <remarks>
    /// Only validates simple addresses, but should be enough for most applications.
    /// No validation at all on the domain: [^@\s]+@[^@\.\s]+.[^@\.\s]+(.[^@\.\s]+)*
    /// null or whitespace strings are considered valid, because the property itself could
    /// be required. In that case, apply the RequiredAttribute to it.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class EmailAddressListAttribute : ValidationAttribute, IClientValidatable 
    {
        private static Regex _regexMatchArray = new Regex(@"^(?:[^@\.\s]([a-z0-9!#$%&'*+-/=?^_`{|}~][\.+_-]?)+@(?:([a-z0-9!#$%&'*+-/=?^_`{|}~])(([\.+_-]?)([a-z0-9!#$%&'*+-/=?^_`{|}~]))+;{0,1}))+$",
    RegexOptions.Compiled);
        private static Regex _regex = new Regex(@"^(([\w-]+\.)+[\w-]+|([a-zA-Z]{1}|[\w-]{2,}))@"
            + @"((([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])\.([0-1]?"
            + @"[0-9]{1,2}|25[0-5]|2[0-4][0-9])\."
            + @"([0-1]?[0-9]{1,2}|25[0-5]|2[0-4][0-9])\.([0-1]?"
            + @"[0-9]{1,2}|25[0-5]|2[0-4][0-9])){1}|"
            + @"([a-zA-Z]+[\w-]+\.)+[a-zA-Z]{2,4})$", RegexOptions.Compiled);

        /// <summary>
        /// Returns client validation rules for specified model
        /// </summary>
        /// <param name="metadata">Field to render data from</param>
        /// <param name="context">Controller context</param>
        /// <returns></returns>
        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(ModelMetadata metadata
            , ControllerContext context)
        {
        
            // The client reuses the rule registered as email, with the display name put into the
            // error message.
            ModelClientValidationRule rule = new ModelClientValidationRule()
            {
                ErrorMessage = FormatErrorMessage(metadata.GetDisplayName()),
                ValidationType = "email"
            };
            yield return rule;
        }

        /// <summary>
        /// Tests whether the given value in a semi-colon separated list of address
        /// is a valid e-mail addresses.
        /// </summary>
        /// <param name="value">The value to test.</param>
        /// <returns>True if all values are valid e-mail addresses, false otherwise.</returns>
        public override Boolean IsValid(Object value)
        {
            // Do not test for required-ness, let RequiredAttribute take care of that.
            if (value == null)
                return true;

            return string.IsNullOrWhiteSpace(value.ToString()) || _regexMatchArray.IsMatch(value.ToString());
        }
    }
}
