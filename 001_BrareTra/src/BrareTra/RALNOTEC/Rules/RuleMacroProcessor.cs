/*
 * Holds rule message-macro operations; as written, each one returns a fixed value whatever its
 * input: the default stage, null text, or true.
 */
using System.ComponentModel.DataAnnotations.Schema;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    internal class RuleMacroProcessor
    {
        public RuleMacroProcessor()
        {
        }

        /// <summary>
        /// The message text is not read, so every message gives the default stage.
        /// </summary>
        public PAJobProcessingStage EarliestRuleStage(string messageText)
        {
            return default(PAJobProcessingStage);
        }

        public string ProcessMessageMacros(string messageText, RuleCriteria criteria)
        {
            return null;
        }

        /// <summary>
        /// Gives true for any strings and tokens, even none.
        /// </summary>
        private bool Contains(string mainString, params string[] tokens)
        {
            return true;
        }

        private string DecimalToString(decimal decimalValue, int DecimalPlaces)
        {
            return null;
        }
    }
}
