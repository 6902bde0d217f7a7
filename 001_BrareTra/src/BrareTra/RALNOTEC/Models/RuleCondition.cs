/*
 * Holds one condition of a rule: its ids, a condition type, an operator and a set of untyped
 * parameters that derived condition types give meaning to. Rule clones each of its conditions
 * through Clone, merges each condition's Validate result into its own, and reads EarliestRuleStage
 * to work out the stages the whole rule needs.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class RuleCondition : IModelValidate
    {

        private int _customRuleConditionId;
        private int _customRuleId;

        private int _conditionType;

        private RuleOperatorType _operator;

        private int? _foreignId;
        private String _parameter1;
        private String _parameter2;
        private decimal _parameter3;
        private decimal _parameter4;
        private String _parameter5;


        /// <summary>
        /// Clones the model
        /// </summary>
        /// <returns>A clone of the model</returns>
        public RuleCondition Clone()
        {
            // MemberwiseClone keeps the runtime type of this instance, so a derived condition is
            // copied as itself and the cast never yields null.
            return MemberwiseClone() as RuleCondition;
        }

        /// <summary>
        /// Clones the model
        /// </summary>
        /// <returns>A clone of the model</returns>
        public T Clone<T>() where T : RuleCondition, new()
        {
            // Builds a new T and copies every stored field into it, so the same stored values can
            // be read through a derived condition type; any field declared only on T keeps
            // whatever T's constructor gives it.
            T ret = new T();
            ret.CustomRuleConditionId = this.CustomRuleConditionId;
            ret.CustomRuleId          = this.CustomRuleId;
            ret.ConditionType         = this.ConditionType;
            ret.Operator              = this.Operator;
            ret.ForeignId             = this.ForeignId;
            ret.Parameter1            = this.Parameter1;
            ret.Parameter2            = this.Parameter2;
            ret.Parameter3            = this.Parameter3;
            ret.Parameter4            = this.Parameter4;
            ret.Parameter5            = this.Parameter5;
            return ret;
        }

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

        public int ConditionType
        {
            get { return _conditionType; }
            // Settable only inside the assembly or from derived types; Rule.Validate reports an
            // error when two of a rule's conditions share this value.
            protected internal set { _conditionType = value; }
        }

        public RuleOperatorType Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        protected internal int? ForeignId
        {
            get { return _foreignId; }
            set { _foreignId = value; }
        }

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

        protected internal decimal Parameter4
        {
            get { return _parameter4; }
            set { _parameter4 = value; }
        }

        protected internal String Parameter5
        {
            get { return _parameter5; }
            set { _parameter5 = value; }
        }

        /// <summary>
        /// Gets the earliest rule stage required for this condition. Base condition is at stage 1, so that is the default
        /// </summary>
        public virtual PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                // Derived conditions override this; Rule.LatestRuleStage takes the largest value
                // across the rule's conditions, and Rule.EarliestRuleStage weighs it against the
                // actions' stages.
                return PAJobProcessingStage.JobBeforePages;
            }
        }

        #endregion

        /// <summary>
        /// Validates the model so it can be saved
        /// </summary>
        public virtual ValidateResult Validate()
        {
            // The base condition reports no errors; derived types add their own checks, which
            // Rule.Validate merges into the rule's result.
            return new ValidateResult();
        }
    }
}
