/*
 * Adds an EventMessage to the message action base; the cancel actions copy it into their job
 * messages.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public abstract class RuleActionImplCancelMessage : RuleActionImplMessage
    {
        public string EventMessage { get; set; }

        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
