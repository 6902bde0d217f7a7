using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using System.Linq;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// This provides the UI an action to tick - "Do not deduct from balance". 
    /// </summary>
    public class RuleActionDoNotDeductFromBalance : RuleActionImpl
    {
        /// <summary>
        /// The rule matches, stop deducting from balance
        /// </summary>
        /// <param name="result"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {

            // No balance field is touched here; the return of true only reports the action as
            // changed and needing to be saved.
            return true;

        }

    }
}
