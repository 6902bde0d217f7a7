using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    ///  NotMapped: Stops the class being saved as a table into the EF database
    /// </summary>
    [NotMapped]
    public abstract class RuleActionImpl : RuleAction
    {

        /// <summary>
        /// The type of RuleAction this is. It's assigned once and isn't settable after that.
        /// </summary>
        private RuleActionType actionType;
        /// <summary>
        /// When serialised to JSON, this is used by the custom JSON deserialiser
        /// to select the right class to store into.
        /// </summary>
        public RuleActionType ActionType
        {
            // The value is zero (the default enum member) until a descendant assigns it, so JSON
            // deserialisation relies on each descendant setting it.
            get { return actionType; }
            // Protected so only descendants can assign it, which keeps the type fixed for the JSON
            // class lookup.
            protected set { actionType = value; }
        }

        /// <summary>
        /// For UI convenience, this should also be set by descendants to the action type.
        /// </summary>
        public virtual string ActionName {
            // Null unless a descendant overrides it, so the UI must cope with a missing name.
            get { return null; }
        }


        /// <summary>
        /// Whether the action is re-executed at every stage rather than only at the matching stage.
        /// Some actions (eg set balance) need to be re-executed at every stage until someone else changes
        /// the balance for another reason.
        /// </summary>
        /// <returns></returns>
        public virtual bool ExecuteAtEveryStage
        {
            // The default is true, so every action re-executes at each stage unless it overrides
            // this to false.
            get {return true; }
        }

        /// <summary>
        /// This is implemented in each action. It contains the action logic.  It returns true if the action has changed something
        /// and needs to be saved.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        internal abstract bool Execute(RuleResults result, RuleCriteria criteria);

    }
}
