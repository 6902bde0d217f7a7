/*
 * Rule action that appends a continue-job message from a custom rule, with no cancel data.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionDisplayMessageAndContinue : RuleActionImplMessage
    {
        /// <summary>
        /// Shows the message and lets the job go on.
        /// </summary>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            if (result.Messages == null)
                result.Messages = new System.Collections.Generic.List<JobMessage>();
            // CustomEventMessage is set to null because this class derives from the plain message
            // base, which has no EventMessage.
            result.Messages.Add(new JobMessage { Type = PAJobMessageType.ContinueJob, Source = PAJobMessageSource.CustomRule, Title = Title, Message = Message, CustomEventMessage = null });
            return true;
        }
    }
}
