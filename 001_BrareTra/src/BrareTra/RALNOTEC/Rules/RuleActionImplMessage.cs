/*
 * Base for actions that carry a title and a message, kept in the first two stored parameters. The
 * earliest stage is the stage enum's default value, and validation checks that both texts are
 * present.
 */
using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    public abstract partial class RuleActionImplMessage : RuleActionImpl
    {
        public string Title { get { return Parameter1; } set { Parameter1 = value; } }
        public string Message { get { return Parameter2; } set { Parameter2 = value; } }

        /// <summary>
        /// The first stage, so message actions can run at any stage.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                return default(PAJobProcessingStage);
            }
        }

        protected RuleActionImplMessage()
            : base()
        {
        }


        /// <summary>
        /// Starts a fresh result rather than calling the base, and reports null or whitespace-only
        /// text; with ActionName left null, a Title of "   " gives the error " title is invalid
        /// (empty)." under the key "Title".
        /// </summary>
        public override ValidateResult Validate()
        {
            ValidateResult vr = new ValidateResult();
            if (Title == null || Title.Trim().Length == 0)
            {
                vr.AddError(string.Format("{0} title is invalid (empty).", ActionName), "Title");
            }
            if (Message == null || Message.Trim().Length == 0)
            {
                vr.AddError(string.Format("{0} message is invalid (empty).", ActionName), "Message");
            }
            return vr;
        }
    }
}
