/*
 * Rule action that queues a cancel-job message from a custom rule and marks the results as
 * cancelled with a custom reason and its event message.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDisplayMessageAndCancel : RuleActionImplCancelMessage
    {
        /// <summary>
        /// Shows the message and cancels the job.
        /// </summary>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // The list is created lazily so results with null Messages still accept the message;
            // existing messages are kept and appended to.
            if (result.Messages == null)
                result.Messages = new System.Collections.Generic.List<JobMessage>();
            result.Messages.Add(new JobMessage { Type = PAJobMessageType.CancelJob, Source = PAJobMessageSource.CustomRule, Title = Title, Message = Message, CustomEventMessage = EventMessage });
            // These fields are assigned directly, so a later cancel action run on the same results
            // overwrites them.
            result.CustomCancelEventMessage = EventMessage;
            result.CancelReason = PAJobCancellationReason.Custom;
            return true;
        }
    }
}
