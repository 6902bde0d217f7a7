using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Not mapped by Entity Framework; only the RuleAction base is persisted.
    /// </summary>
    [NotMapped]
    public abstract partial class RuleActionImpl : RuleAction
    {
        /// <summary>
        /// Each action class is named after its type: RuleAction + the RuleActionType name.
        /// </summary>
        protected RuleActionImpl()
            : base()
        {
            ActionType = (RuleActionType)System.Enum.Parse(typeof(RuleActionType), GetType().Name.Substring("RuleAction".Length));
        }

        /// <summary>
        /// The stored RuleAction.ActionType, as the enum.
        /// </summary>
        public new RuleActionType ActionType
        {
            get { return (RuleActionType)base.ActionType; }
            protected set { base.ActionType = (int)value; }
        }

        /// <summary>
        /// Null by default; subclasses that do not override it produce validation messages that
        /// begin with an empty name.
        /// </summary>
        public virtual string ActionName
        {
            get { return null; }
        }

        /// <summary>
        /// Defaults to true, so every action runs at each stage unless a subclass overrides this.
        /// </summary>
        public virtual bool ExecuteAtEveryStage
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true on success; every action shown here returns true unconditionally.
        /// </summary>
        internal abstract bool Execute(Rules.RuleResults result, RuleCriteria criteria);
    }
}
