/*
 * Holds one action of a rule as an id pair, an integer type code and four loosely typed parameter
 * slots. Its virtual members for stage bounds, combinability and validation return fixed defaults
 * in the base class. Rule reads the stage bounds to compute its own, and it calls Validate only on
 * actions whose ActionType differs from the value of RuleCardinalType.None.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class RuleAction : IModelValidate
    {
        private int _customRuleActionId;
        private int _customRuleId;
        private int _actionType;
        private string _param1;
        private string _param2;
        private decimal _param3;
        private string _param4;

        #region Clone

        public RuleAction Clone()
        {
            return this.Clone<RuleAction>();
        }

        /// <summary>
        /// Copies every field, including the protected internal parameters, into a new T; the
        /// string parameters are immutable, so sharing them with the source is enough.
        /// </summary>
        public T Clone<T>() where T : RuleAction, new()
        {
            T newRuleAction = new T();

            newRuleAction.CustomRuleActionId = this.CustomRuleActionId;
            newRuleAction.CustomRuleId = this.CustomRuleId;
            newRuleAction.ActionType = this.ActionType;
            newRuleAction.Parameter1 = this.Parameter1;
            newRuleAction.Parameter2 = this.Parameter2;
            newRuleAction.Parameter3 = this.Parameter3;
            newRuleAction.Parameter4 = this.Parameter4;

            return newRuleAction;
        }

        #endregion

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
            // Only this class, its subclasses or code in the same assembly can set the type code
            // that Rule.Validate checks against None.
            protected internal set { _actionType = value; }
        }

        protected internal string Parameter1
        {
            get { return _param1; }
            set { _param1 = value; }
        }

        protected internal string Parameter2
        {
            get { return _param2; }
            set { _param2 = value; }
        }

        protected internal decimal Parameter3
        {
            get { return _param3; }
            set { _param3 = value; }
        }

        protected internal string Parameter4
        {
            get { return _param4; }
            set { _param4 = value; }
        }

        public virtual PAJobProcessingStage LatestRuleStage
        {
            get
            {
                // Base default; Rule.LatestRuleStage keeps only stages above zero, takes the
                // largest and falls back to Spooled.
                return PAJobProcessingStage.Spooled;
            }
        }

        public virtual PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                // Base default; Rule.EarliestRuleStage combines this with the condition stages and
                // takes the smallest one above zero.
                return PAJobProcessingStage.Spooled;
            }
        }

        public virtual bool CanCombine
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Methods

        public virtual ValidateResult Validate()
        {
            // A base RuleAction always validates successfully, so it never makes Rule.Validate
            // report an error.
            return new ValidateResult();
        }

        #endregion
    }
}
