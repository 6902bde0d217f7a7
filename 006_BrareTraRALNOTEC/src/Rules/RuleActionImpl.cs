/*
 * Abstract base for rule actions. Each subclass implements Execute, which updates the shared
 * RuleResults and returns true. NotMapped keeps this type out of the data model mapping.
 */
using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
	[NotMapped]
	public abstract class RuleActionImpl : RuleAction
	{
        /// <summary>
        /// This property has only a getter, so it stays null unless a subclass overrides it.
        /// </summary>
        public virtual string ActionName { get; }

        public RuleActionType ActionType { get; protected set; }

        public virtual bool ExecuteAtEveryStage
        {
            get
            {
                return true;
            }
        }

        protected RuleActionImpl() { }

		abstract internal bool Execute(RuleResults result, RuleCriteria criteria);
	}
}
