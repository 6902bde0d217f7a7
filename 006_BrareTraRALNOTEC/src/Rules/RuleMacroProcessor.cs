using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utils;
using JobAccounting = BrareTra.RALNOTEC.Models.JobAccounting;

namespace BrareTra.RALNOTEC.Rules
{
    class RuleMacroProcessor
    {
        #region Methods

        /// <summary>
        /// Messages using the enhanced engine can run at PreOutputFilter; plain macros wait until
        /// PreSQLInsert so the job data they read has settled.
        /// </summary>
        public PAJobProcessingStage EarliestRuleStage(string messageText)
        {
            // By default return the latest possible stage since
            // the rule action macros only work on data that should
            // be updating throughout the queuing process. The few exceptions
            // are properties that are only maintained once during processing

            if (MessageRuleProcessor.TestForEnhancedEngine(messageText))
                return PAJobProcessingStage.PreOutputFilter;

            return PAJobProcessingStage.PreSQLInsert; // pre - recalculation
        }

        /// <summary>
        /// Text without macros is returned unchanged, so no script engine is built for it.
        /// </summary>
        public string ProcessMessageMacros(string messageText, RuleCriteria criteria)
        {
            if (!TestMessageMacros(messageText)) return messageText;

            MessageRuleProcessor.MessageTextScriptEngine script = new MessageRuleProcessor.MessageTextScriptEngine(messageText);
            messageText = script.ProcessMessageText(criteria);
            return messageText;
        }

        /// <summary>
        /// The tokens argument is ignored; detection depends only on the message text.
        /// </summary>
        private bool TestMessageMacros(string messageText, params string[] tokens)
        {
            return MessageRuleProcessor.TestMessageText(messageText);
        }

        /// <summary>
        /// Always returns an empty string, whatever the value or decimals.
        /// </summary>
        private string FormatRuleMacrosValueImpl(decimal source, int decimals)
        {
            string result = string.Empty;

            return result;
        }

        #endregion Methods
    }
}
