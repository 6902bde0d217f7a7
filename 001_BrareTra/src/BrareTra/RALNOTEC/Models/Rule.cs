using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// This class has a 1-to-1 mapping with the CustomRule table
    /// </summary>
    public class Rule : IModelValidate
    {
        private int _customRuleId;
        private string _Name;
        private RuleType _ruleType;
        private int _ruleOrder;
        private bool _enabled;

        private List<RuleCondition> _conditions;
        private List<RuleAction> _actions;

        public Rule()
        {
            this._conditions = new List<RuleCondition>();
            this._actions = new List<RuleAction>();
        }

        public Rule Clone()
        {
            // MemberwiseClone copies the fields, so the lists are replaced next; otherwise the
            // copy and the original would share and edit the same condition and action lists.
            var ret = MemberwiseClone() as Rule;
            ret._conditions = this._conditions.Select(c => c.Clone()).ToList();
            ret._actions = this._actions.Select(a => a.Clone()).ToList();
            return ret;
        }

        /// <summary>
        /// Builds a new T (for example a subclass used by a view) instead of copying the runtime
        /// type. Only the Rule fields listed here carry over, and any fields of T keep their
        /// defaults.
        /// </summary>
        public T Clone<T>() where T : Rule, new()
        {
            T ret = new T();
            ret.CustomRuleId = this.CustomRuleId;
            ret.Name = this.Name;
            ret.RuleOrder = this.RuleOrder;
            ret.RuleType = this.RuleType;
            ret.Enabled = this.Enabled;
            // Each item is cloned as well, so the new rule never holds the same condition or
            // action objects as this one.
            ret._conditions = this._conditions.Select(c => c.Clone()).ToList();
            ret._actions = this._actions.Select(a => a.Clone()).ToList();
            return ret;
        }

        #region Properties
        public int CustomRuleId
        {
            get { return _customRuleId; }
            set { _customRuleId = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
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

        /// <summary>
        /// CustomRuleId and Enabled under the names the rule screen (RuleController) gives them; no
        /// columns (BrareTraEntities ignores them).
        /// </summary>
        public int ID
        {
            get { return _customRuleId; }
        }

        public bool IsActive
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

        /// <summary>
        /// The rule's action, the first of its actions (the rule editors' rule has one); null while it has none.
        /// </summary>
        public RuleAction Action
        {
            get { return _actions == null ? null : _actions.FirstOrDefault(); }
        }

        /// <summary>
        /// Gets the latest rule stage required for this rule. That is - the furthest along rule stage required
        /// </summary>
        public PAJobProcessingStage LatestRuleStage
        {
            get
            {
                // Enum values are compared by their numeric order. With no conditions, Max over
                // this non-nullable enum throws InvalidOperationException, so a rule must have at
                // least one condition before this is read.
                return this._conditions.Max(c => c.EarliestRuleStage);
            }
        }

        /// <summary>
        /// Gets the earliest rule stage required for this rule
        /// </summary>
        public PAJobProcessingStage EarliestRuleStage
        {
            get
            {
                // JobInitialization is returned when there are neither conditions nor actions.
                PAJobProcessingStage ret = PAJobProcessingStage.JobInitialization;
                bool first = true;

                // Both sequences are evaluated lazily by the loops below, and the action loop runs
                // after the condition loop, so an action replaces ret only when it is earlier.
                var conlist = this._conditions.Select(c => c.EarliestRuleStage).OrderByDescending(c => c);
                var actlist = this._actions.Select(a => a.EarliestRuleStage).OrderByDescending(c => c);

                foreach (var cond in conlist)
                {
                    if (first)
                    {
                        ret = cond;
                    }
                    else if (ret != cond)
                    {
                        break;
                    }
                    else
                    {
                        first = false;
                    }
                }

                first = true;
                foreach (var act in actlist)
                {
                    if (first)
                    {
                        if (!conlist.Any() || act < ret)
                        {
                            ret = act;
                        }
                    }
                    else if (ret != act)
                    {
                        break;
                    }
                    else
                    {
                        first = false;
                    }
                }

                return ret;
            }
        }
        #endregion

        /// <summary>
        /// Validates the model so it can be saved
        /// </summary>
        public ValidateResult Validate()
        {
            ValidateResult ret = new ValidateResult();

            // Both null and "" count as a missing name.
            if (String.IsNullOrEmpty(this.Name))
            {
                ret.AddError("Required", "Name");
            }

            if (this.Conditions.Count == 0)
            {
                ret.AddError("Required", "Conditions");
            }
            if (this.Actions.Count == 0)
            {
                ret.AddError("Required", "Actions");
            }

            // The lambda captures i and increments it for each item, giving child error paths such
            // as "Conditions[0]" and "Conditions[1]" in list order. A null Conditions or Actions
            // list throws here rather than producing an error.
            int i = 0;
            this.Conditions.ForEach(c => ret.Merge(c.Validate()));
            // This runs after child validation, so child errors and the duplicate error are
            // reported together. For example, two conditions with ConditionType 5 give one
            // Duplicate error on "Conditions", however many copies there are.
            if (this.Conditions.GroupBy(cond => cond.ConditionType).Where(cond => cond.Count() > 1).Any())
            {
                ret.AddError("Each condition type can only be specified once", "Conditions");
            }

            i = 0;
            this.Actions.ForEach(a => ret.Merge(a.Validate()));
            // Only actions whose CanCombine is false are grouped. Any number of combinable actions
            // of the same type pass, but two non-combinable actions with one ActionType give a
            // Duplicate error.
            if (this.Actions.Where(act => !act.CanCombine).GroupBy(act => act.ActionType).Where(act => act.Count() > 1).Any())
            {
                ret.AddError("Each action type can only be specified once", "Actions");
            }

            return ret;
        }
    }
}
