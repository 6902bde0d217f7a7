/*
 * Holds one condition of a rule: ids, an integer type code, a comparison operator, an optional
 * foreign id and five parameter slots of string and decimal kinds. Its virtual EarliestRuleStage
 * and Validate members return fixed defaults in the base class. Rule folds EarliestRuleStage into
 * its own earliest stage and calls Validate as part of its validation. Clone copies all of these
 * values into a fresh instance.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class RuleCondition : IModelValidate
    {
        private int _customRuleConditionId;
        private int _customRuleId;
        private int _conditionType;
        private RuleOperatorType _operator;
        private int? _foreignId;
        private string _param1;
        private string _param2;
        private decimal _param3;
        private decimal _param4;
        private string _param5;

        #region Clone

        public RuleCondition Clone()
        {
            return this.Clone<RuleCondition>();
        }

        /// <summary>
        /// Every field is copied, so a null ForeignId stays null in the copy; all fields are values
        /// or immutable strings, so the copy shares no mutable state with the source.
        /// </summary>
        public T Clone<T>() where T : RuleCondition, new()
        {
            T newRuleCondition = new T();

            newRuleCondition.CustomRuleConditionId = this.CustomRuleConditionId;
            newRuleCondition.CustomRuleId = this.CustomRuleId;
            newRuleCondition.ConditionType = this.ConditionType;
            newRuleCondition.Operator = this.Operator;
            newRuleCondition.ForeignId = this.ForeignId;
            newRuleCondition.Parameter1 = this.Parameter1;
            newRuleCondition.Parameter2 = this.Parameter2;
            newRuleCondition.Parameter3 = this.Parameter3;
            newRuleCondition.Parameter4 = this.Parameter4;
            newRuleCondition.Parameter5 = this.Parameter5;

            return newRuleCondition;
        }

        #endregion

        #region Properties

        public int CustomRuleConditionId
        {
            get { return _customRuleConditionId; }
            set { _customRuleConditionId = value; }
        }

        public int CustomRuleId
        {
            get { return _customRuleId; }
            set { _customRuleId = value; }
        }

        /// <summary>
        /// Rule.Validate skips conditions whose type equals the None value of RuleOperatorType.
        /// </summary>
        public int ConditionType
        {
            get { return _conditionType; }
            // Only this class, its subclasses or code in the same assembly can set the type code.
            protected internal set { _conditionType = value; }
        }

        public RuleOperatorType Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Nullable, so a condition can carry no foreign id; only this class, subclasses and
        /// same-assembly code can read or set it.
        /// </summary>
        protected internal int? ForeignId
        {
            get { return _foreignId; }
            set { _foreignId = value; }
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

        protected internal decimal Parameter4
        {
            get { return _param4; }
            set { _param4 = value; }
        }

        protected internal string Parameter5
        {
            get { return _param5; }
            set { _param5 = value; }
        }

        public virtual PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                // Base default; Rule.EarliestRuleStage mixes this with the action stages, drops
                // stages not above zero and takes the smallest, so a rule with only base members
                // reports Spooled.
                return PAJobProcessingStage.Spooled;
            }
        }

        #endregion

        #region Methods

        public virtual ValidateResult Validate()
        {
            // A base RuleCondition always validates successfully, so a condition of this exact
            // type never makes Rule.Validate report an error.
            return new ValidateResult();
        }

        #endregion
    }
}
