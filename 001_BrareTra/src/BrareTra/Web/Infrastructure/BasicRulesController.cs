using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Base of the controllers whose items own basic rules (application, printer, user and embedded
    /// profiles): each finds and stores its owner of the rules.
    /// </summary>
    public abstract class BasicRulesController : InlineUpdateController
    {
        protected abstract BasicRulesOwner GetRulesOwner(int id, string key = "");

        protected abstract ValidateResult UpdateRulesOwner(BasicRulesOwner updated, int id, string key = "");

        /// <summary>
        /// The owner with its cost modifier; an owner that keeps none answers without one.
        /// </summary>
        protected virtual BasicRulesOwner GetRulesOwnerAndModifier(int id, out CostModifier modifier, string key = "")
        {
            modifier = null;
            return GetRulesOwner(id, key);
        }
    }
}
