using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// This provides the UI an action to tick - "Display a message and continue". 
    /// This action has properties "Title" and "Message", which the UI is setting
    /// </summary>
    public class RuleActionDisplayMessageAndContinue : RuleActionImplMessage
    {
        /// <summary>
        /// The rule matches, show the client message. 
        /// </summary>
        /// <param name="result"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // Nothing on the result is changed here, and true is returned so the matched action
            // counts as having changed something that needs saving.
            return true;
        }

    }
}
