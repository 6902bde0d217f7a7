using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// This is the structure used to populate the parameter of this action
    /// 
    /// The property items in this class provide the name/value pairs which appear in the UI.
    /// </summary>
    [Serializable]
    public class RuleActionSendEmailInfo : IModelValidate
    {

        /// <summary>
        /// From email address
        /// </summary>
        public string From { get; set; } = ConfigurationManager.AppSettings["DefaultEmailFrom"];

        /// <summary>
        /// To email address (multiple allowed)
        /// </summary>
        public List<string> To { get; set; }
            = new List<string>();

        /// <summary>
        /// CC email address (optional, multiple allowed)
        /// </summary>
        public List<string> CC { get; set; }
            = new List<string>();

        /// <summary>
        /// The subject of the email - can contain variables
        /// </summary>
        public string Subject { get; set; }
            = "User $jobowner printed job $jobtitle at $date $time from workstation $pc_client";

        /// <summary>
        /// The message of the email - can contain variables, including variables from "Job & User & Costing Data"
        /// </summary>
        public string Message { get; set; }
             = "User $jobowner printed job $jobtitle at $date $time from $pc_client, costing $$Cost";

        private void ValidateRecipientsParsed()
        {
            // A null To or CC throws here rather than inside the check below; the catch in
            // Validate turns that into a To and CC error.
            var emails = this.To.Concat(this.CC).ToArray();
            foreach (var email in emails)
            {
                // Only the presence of "@" is tested, so "a@" passes; an empty entry fails here as
                // well as in the required checks. A null entry throws a NullReferenceException,
                // which Validate also catches.
                if (!email.ToLower().Contains("@"))
                {
                    // The first bad address stops the loop, so only one invalid address is
                    // reported at a time.
                    throw new Exception($"'{email}' not a valid email address");
                }
            }
        }


        /// <summary>
        /// Check required fields have been entered.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            var returnObject = new ValidateResult();

            // An empty list, or one holding a blank entry, both give the single Required error on
            // To.
            if (this.To == null || this.To.Count < 1 || this.To.Any(e => string.IsNullOrEmpty(e)))
            {
                returnObject.AddError(nameof(To), this, ValidationErrorType.Required);
            }

            // The exception is caught so a bad address becomes a validation error instead of
            // escaping Validate.
            try
            {
                ValidateRecipientsParsed();
            }
            catch (Exception ex)
            {
                // The failing address may be in either list, so the same message is attached to
                // both To and CC.
                returnObject.AddError(nameof(To), this, ValidationErrorType.CustomError, ex.Message)
                    .AddError("CC", this, ValidationErrorType.CustomError, ex.Message);
            }

            // A null CC throws here; CC is optional, so an empty list passes and only blank
            // entries are flagged.
            if (this.CC.Any(e => string.IsNullOrEmpty(e)))
            {
                returnObject.AddError("CC", this, ValidationErrorType.Required);
            }
            // From defaults to the DefaultEmailFrom app setting, so a missing setting shows up
            // here as a Required error.
            if (string.IsNullOrEmpty(this.From))
            {
                returnObject.AddError(nameof(From), this, ValidationErrorType.Required);
            }

            if (string.IsNullOrEmpty(this.Message))
            {
                returnObject.AddError(nameof(Message), this, ValidationErrorType.Required);
            }

            if (string.IsNullOrEmpty(this.Subject))
            {
                returnObject.AddError(nameof(Subject), this, ValidationErrorType.Required);
            }

            return returnObject;

        }

    }
}
