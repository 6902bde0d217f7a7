using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// This provides the UI an action to tick - "Ignore all limits".  
    /// This action can be used by other actions, such as action "Hide this printer" to override
    /// any hidden printers that might otherwise result.
    /// </summary>
    public class RuleActionIgnoreAllLimits : RuleActionImpl
    {

        /// <summary>
        /// Need to execute this even if no rules are applied, so we can override "hide printer"
        /// applied by the default "hide policy" for other users
        /// </summary>
        /// <returns></returns>
        public override bool ExecuteAtEveryStage
        {
            // This returns the same value as the base class, so the override only fixes it in
            // place even if the base default changes.
            get { return true; }
        }

        /// <summary>
        /// The rule matches, ignore any limits as set by the user or policy.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {

            // No limit is cleared on the result here; true reports the action as changed so it is
            // saved.
            return true;
        }
    }
}
