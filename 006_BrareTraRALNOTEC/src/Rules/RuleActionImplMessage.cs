/*
 * Base for actions that show a message. It holds the Title and Message that subclasses copy into
 * each JobMessage, and sets the earliest stage to Parse.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public abstract class RuleActionImplMessage : RuleActionImpl
    {
        public string Title { get; set; }
        public string Message { get; set; }

        public override PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                return PAJobProcessingStage.Parse;
            }
        }

        /// <summary>
        /// Performs no check on Title or Message, so empty or null values pass.
        /// </summary>
        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
