/*
 * Message action that adds an event message, kept in Parameter4, beside the title and message of
 * its base. Validation reports the base's title and message errors first, then an empty or
 * whitespace-only event message.
 */
using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    public abstract partial class RuleActionImplCancelMessage : RuleActionImplMessage
    {
        public string EventMessage { get { return Parameter4; } set { Parameter4 = value; } }

        protected RuleActionImplCancelMessage()
            : base()
        {
        }

        public override ValidateResult Validate()
        {
            ValidateResult vr = base.Validate();
            if (EventMessage == null || EventMessage.Trim().Length == 0)
            {
                vr.AddError(string.Format("{0} event message is invalid (empty).", ActionName), "EventMessage");
            }
            return vr;
        }
    }
}
