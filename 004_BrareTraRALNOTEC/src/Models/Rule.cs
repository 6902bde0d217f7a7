/*
 * Holds one configured rule made of condition and action lists, with an order, a type and an
 * enabled flag. Clone builds a separate copy whose lists hold fresh per-element copies. The two
 * stage properties fold the stage reported by each action and condition into one overall bound.
 * Validate asks each counted condition and action for its own result and turns any error into one
 * message for the whole rule.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Services;

namespace BrareTra.RALNOTEC.Models
{
    public class Rule : IModelValidate
    {
        private int _customRuleId;
        private string _name;
        private RuleType _ruleType;
        private int _ruleOrder;
        private bool _enabled;
        private List<RuleCondition> _conditions;
        private List<RuleAction> _actions;

        #region Constructors

        /// <summary>
        /// Both lists start empty rather than null, so Validate, Clone and the stage properties can
        /// enumerate a new rule without checks; a new rule is an enabled Print rule with order 1.
        /// </summary>
        public Rule()
        {
            _conditions = new List<RuleCondition>();
            _actions = new List<RuleAction>();

            _customRuleId = 0;
            _name = string.Empty;
            _ruleType = RuleType.Print;
            _ruleOrder = 1;
            _enabled = true;
        }

        #endregion

        #region Clone

        public Rule Clone()
        {
            return this.Clone<Rule>();
        }

        /// <summary>
        /// The constraint lets a subclass get a copy of its own type; the lists are rebuilt, so
        /// adding or removing items on the copy leaves this rule unchanged.
        /// </summary>
        public T Clone<T>() where T : Rule, new()
        {
            T newRule = new T();

            newRule.CustomRuleId = this.CustomRuleId;
            newRule.Name = this.Name;
            newRule.RuleType = this.RuleType;
            newRule.RuleOrder = this.RuleOrder;
            newRule.Enabled = this.Enabled;
            // The element Clone called here is RuleCondition's non-virtual one (RuleAction's on
            // the next line), so each copied element is a new base-class instance with the same
            // field values, whatever the source element's runtime type.
            newRule.Conditions = this.Conditions.ConvertAll(c => c.Clone());
            newRule.Actions = this.Actions.ConvertAll(a => a.Clone());

            return newRule;
        }

        #endregion

        #region Properties

        public int CustomRuleId
        {
            get { return _customRuleId; }
            set { _customRuleId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public RuleType RuleType
        {
            get { return _ruleType; }
            set { _ruleType = value; }
        }

        public int RuleOrder
        {
            get { return _ruleOrder; }
            set { _ruleOrder = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public List<RuleCondition> Conditions
        {
            get { return _conditions; }
            set { _conditions = value; }
        }

        public List<RuleAction> Actions
        {
            get { return _actions; }
            set { _actions = value; }
        }

        public PAJobProcessingStage LatestRuleStage
        {
            get
            {
                // Stages not above zero are dropped; if none are left, for example with an empty
                // Actions list, DefaultIfEmpty makes the result Spooled instead of letting Max
                // throw.
                return Actions.Select(a => a.LatestRuleStage).Where(r => r > 0).DefaultIfEmpty(PAJobProcessingStage.Spooled).Max();
            }
        }

        public PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                // Same filtering as LatestRuleStage, but over actions and conditions together and
                // taking the smallest stage, again falling back to Spooled.
                return Actions.Select(a => a.EarliestRuleStage).Concat(Conditions.Select(c => c.EarliestRuleStage)).Where(r => r > 0).DefaultIfEmpty(PAJobProcessingStage.Spooled).Min();
            }
        }

        #endregion

        #region Methods

        public ValidateResult Validate()
        {
            var rcs = Conditions.Where(c => c.ConditionType != (int)RuleOperatorType.None);
            var ras = Actions.Where(a => a.ActionType != (int)RuleCardinalType.None);

            // The nullable cast makes Min return null for an empty set, so a rule with no counted
            // members passes; otherwise it fails only when the lowest ValidationType found equals
            // Error.
            if (rcs.Union<IModelValidate>(ras).Min(r => (ValidationErrorType?)r.Validate().ValidationType) == ValidationErrorType.Error)
            {
                return new ValidateResult(RuleType.Route == RuleType ? "Invalid routing rule." : "Invalid quota and surcharge rule.");
            }

            return new ValidateResult();
        }

        #endregion
    }
}
