using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Base action. Subclasses give the generic Parameter slots their meaning and override the
    /// stage, CanCombine and Validate members.
    /// </summary>
    public class RuleAction : IModelValidate
    {
        private int _customRuleActionId;
        private int _customRuleId;

        private int _actionType;

        private String _parameter1;
        private String _parameter2;
        /// <summary>
        /// The decimal parameter defaults to 0 when it is unset, not null.
        /// </summary>
        private decimal _parameter3;
        private String _parameter4;
        private String _parameter5;
        private String _parameter6;
        private String _parameter7;

        /// <summary>
        /// Clones the model
        /// </summary>
        /// <returns>A clone of the model</returns>
        public RuleAction Clone()
        {
            // A shallow copy. Every field is a value type or an immutable string, so the copy
            // shares no mutable state with the original.
            return MemberwiseClone() as RuleAction;
        }

        /// <summary>
        /// Clones the model
        /// </summary>
        /// <returns>A clone of the model</returns>
        public T Clone<T>() where T : RuleAction, new()
        {
            T ret = new T();
            ret.CustomRuleActionId = this.CustomRuleActionId;
            ret.CustomRuleId       = this.CustomRuleId;
            ret.ActionType         = this.ActionType;
            ret.Parameter1         = this.Parameter1;
            ret.Parameter2         = this.Parameter2;
            ret.Parameter3         = this.Parameter3;
            ret.Parameter4         = this.Parameter4;
            ret.Parameter5         = this.Parameter5;
            ret.Parameter6         = this.Parameter6;
            ret.Parameter7         = this.Parameter7;
            return ret;
        }

        #region Properties
        public int CustomRuleActionId
        {
            get { return _customRuleActionId; }
            set { _customRuleActionId = value; }
        }

        public int CustomRuleId
        {
            get { return _customRuleId; }
            set { _customRuleId = value; }
        }

        public int ActionType
        {
            get { return _actionType; }
            // Only subclasses and this assembly can set the type, so an ActionType is tied to the
            // class that sets it.
            protected internal set { _actionType = value; }
        }

        /// <summary>The action's type (ActionType) by name.</summary>
        public Rules.RuleActionType Type
        {
            get { return (Rules.RuleActionType)_actionType; }
        }

        /// <summary>
        /// The parameters are hidden from outside callers. Subclasses expose them through
        /// properties with their own meaning.
        /// </summary>
        protected internal String Parameter1
        {
            get { return _parameter1; }
            set { _parameter1 = value; }
        }

        protected internal String Parameter2
        {
            get { return _parameter2; }
            set { _parameter2 = value; }
        }

        protected internal decimal Parameter3
        {
            get { return _parameter3; }
            set { _parameter3 = value; }
        }

        protected internal String Parameter4
        {
            get { return _parameter4; }
            set { _parameter4 = value; }
        }

        protected internal String Parameter5
        {
            get { return _parameter5; }
            set { _parameter5 = value; }
        }

        protected internal String Parameter6
        {
            get { return _parameter6; }
            set { _parameter6 = value; }
        }

        /// <summary>The e-mail action's receivers besides its To addresses (RuleActionSendEmail).</summary>
        protected internal String Parameter7
        {
            get { return _parameter7; }
            set { _parameter7 = value; }
        }

        /// <summary>
        /// Gets the latest rule stage required for this action. Base action price calculation is at stage 3, so that is the default
        /// </summary>
        public virtual PAJobProcessingStage LatestRuleStage
        {
            get
            {
                return PAJobProcessingStage.JobWithUserInfo;
            }
        }

        /// <summary>
        /// Gets the earliest rule stage required for this action. Base action price calculation is at stage 3, so that is the default
        /// </summary>
        public virtual PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                return PAJobProcessingStage.JobWithUserInfo;
            }
        }

        /// <summary>
        /// Can this be combined along side another action of the same type?
        /// By default this is true, but for Surcharge for example is overriden to be false
        /// </summary>
        public virtual bool CanCombine
        {
            get
            {
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Validates the model so it can be saved
        /// </summary>
        public virtual ValidateResult Validate()
        {
            return new ValidateResult();
        }
    }
}
