/*
 * Rule action that adds an option-cancel message from a custom rule. The cancel reason and event
 * fields of the results are left unchanged.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDisplayMessageAndConditionallyCancel : RuleActionImplCancelMessage
    {
        /// <summary>
        /// Shows the message; the user may cancel the job.
        /// </summary>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            if (result.Messages == null)
                result.Messages = new System.Collections.Generic.List<JobMessage>();
            // EventMessage travels only inside the message here. It is not copied into
            // CustomCancelEventMessage, unlike the unconditional cancel action.
            result.Messages.Add(new JobMessage { Type = PAJobMessageType.OptionCancelJob, Source = PAJobMessageSource.CustomRule, Title = Title, Message = Message, CustomEventMessage = EventMessage });
            return true;
        }
    }
}
