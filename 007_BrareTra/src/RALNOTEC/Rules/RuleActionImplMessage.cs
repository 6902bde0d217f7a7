using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// This is inherited for actions which have both a title and a message, such as "Display a message and continue".
    /// </summary>
    public abstract class RuleActionImplMessage : RuleActionImpl
    {

        /// <summary>
        /// The message title to display to the user
        /// </summary>
        public string Title { get; set; }
            = "BrareTra Balance Manager";

        /// <summary>
        /// The message - can contain variables
        /// </summary>
        public string Message { get; set; }
            = "$messagetext" +
                "$spacer" +
                "$spacer" +
                "Account: $jobuser" +
                "$spacer" +
                "Jobowner: $jobowner" +
                "$spacer" +
                "Total cost $$cost";

        /// <summary>
        /// The earliest stage at which this action can run.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage { get; } = PAJobProcessingStage.AfterSubmitReceiveAndConvert;


        /// <summary>
        /// Checks that the title and message have been entered.
        /// </summary>
        /// <returns></returns>
        public override ValidateResult Validate()
        {
            var returnObject = new ValidateResult();

            // IsNullOrEmpty treats null and "" alike, but a title of spaces still counts as
            // entered.
            var has_title = !string.IsNullOrEmpty(Title);
            var has_message = !string.IsNullOrEmpty(Message);

            // At most one error is added: a missing message takes priority, so with both empty
            // only Message is reported.
            if (has_title && !has_message)
                returnObject.AddError(nameof(Message), this, ValidationErrorType.Required);
            else if (!has_title && has_message)
                returnObject.AddError(nameof(Title), this, ValidationErrorType.Required);
            else if (!has_title && !has_message)
                returnObject.AddError(nameof(Message), this, ValidationErrorType.Required);

            return returnObject;
        }

    }


    /// <summary>
    /// This is used when the action is matched which would cancel the job.
    /// 
    /// Returns a validation error so these cannot be used in some stages where the job can't be cancelled (for example "Before jobs are received").
    /// </summary>
    public abstract class RuleActionImplCancelMessage : RuleActionImplMessage
    {

        /// <summary>
        /// This allows the logged event to say why the rule has matched
        /// </summary>
        public string EventMessage { get; set; }
          = "This job was cancelled for the following reason: " +
            "$RuleName  " +
            "$spacer    " +
            "[This package has a criteria which requires this job cancelled until some condition is met]";

        /// <summary>
        /// The check for action types that can't be used before a job has been released.
        /// </summary>
        /// <returns></returns>
        public override ValidateResult Validate()
        {
            // Errors from the title and message check are kept and the stage error is added to the
            // same result.
            var returnObject = base.Validate();

            // This reads EarliestRuleStage, which is AfterSubmitReceiveAndConvert unless a
            // descendant overrides it, so the error only appears for a subclass that moves it to
            // BeforeJobsReceived.
            if (EarliestRuleStage == PAJobProcessingStage.BeforeJobsReceived)
                returnObject.AddError("Action", this, ValidationErrorType.CustomError, "Cancel job actions cannot be used at the 'Before jobs are received' stage, since the job may be held. Please select a later stage such as 'After Land and Convert'.");

            return returnObject;
        }

    }


}
