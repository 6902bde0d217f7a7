using System;
using BrareTra.RALNOTEC.Models;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// A rule action that sends a canned email.
    /// </summary>
    public class RuleActionSendEmail : RuleActionImpl
    {
        /// <summary>
        /// The attribute applies only to fields and affects only binary serialization;
        /// XmlSerializer ignores it and still writes this field out through the public EmailInfo
        /// property.
        /// </summary>
        [NonSerialized]
        RuleActionSendEmailInfo emailInfo = null;

        /// <summary>
        /// Create a new empty instance of a Send Email rule action.
        /// </summary>
        public RuleActionSendEmail()
        {
        }

        /// <summary>
        /// RuleActionSendEmail rule processing changed such that we must execute
        /// this at the earliest stage, because we must evaluate the rule even if
        /// the job is cancelled.  If our execution occurs at the latest stage then
        /// the job may be cancelled by some earlier rule action so the email will not
        /// be sent.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            get { return PAJobProcessingStage.Input; }
        }

        /// <summary>
        /// Execute the 'send email' rule.
        /// </summary>
        /// <param name="result">The result object where messages will be posted for job logging purposes.</param>
        /// <param name="criteria">The criteria object which resulted in the execution of this rule.</param>
        /// <returns>If this method returns true, then rule processing continues to next rule.  If this method
        /// returns false then rule execution stops after this rule.</returns>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // Nothing is sent here, and true is always returned, so rules after this one still
            // run.
            return true;
        }

        /// <summary>
        /// The information used to send an email message.
        /// </summary>
        public RuleActionSendEmailInfo EmailInfo
        {
            // Whatever was assigned is returned unchanged, including null, which is also the
            // default for a new instance.
            get { return emailInfo; }
            set { emailInfo = value; }
        }

        /// <summary>
        /// Validate this rule action.
        /// </summary>
        /// <returns>A ValidateResult object that will indicate the validation problems encountered.</returns>
        public override ValidateResult Validate()
        {
            // Null is returned rather than an empty result, so callers must handle a null
            // ValidateResult for this action.
            return null;
        }
    }
}
