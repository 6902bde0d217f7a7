using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    [NotMapped]
    public abstract class RuleConditionImpl : RuleCondition
    {
        private NorlaRiaConditionType _conditionType;

        /// <summary>
        /// Returns whether the job described by the criteria satisfies this condition.
        /// </summary>
        internal abstract bool Evaluate(RuleCriteria criteria);

        public NorlaRiaConditionType ConditionType
        {
            get { return _conditionType; }
            protected set { _conditionType = value; }
        }

        public virtual string ConditionName
        {
            // Shows the enum member name, or null for a value with no name.
            get { return Enum.GetName(typeof(NorlaRiaConditionType), ConditionType); }
        }

        public abstract IReadOnlyList<NorlaRiaOperatorType> ValidOperators { get; }

        public override ValidateResult Validate()
        {
            return null;
        }
    }

    public abstract class RuleConditionImplObject : RuleConditionImpl
    {
        private static List<NorlaRiaOperatorType> _validOperators = new List<NorlaRiaOperatorType> { NorlaRiaOperatorType.Is, NorlaRiaOperatorType.IsNot };

        public override IReadOnlyList<NorlaRiaOperatorType> ValidOperators { get { return _validOperators; } }

        public int MatchToObjectId { get; set; }

        public override ValidateResult Validate()
        {
            return null;
        }
    }

    public abstract class RuleConditionImplString : RuleConditionImpl
    {
        /// <summary>
        /// Never assigned here, so ValidOperators returns null for string conditions.
        /// </summary>
        private static List<NorlaRiaOperatorType> _validOperators;

        public override IReadOnlyList<NorlaRiaOperatorType> ValidOperators { get { return _validOperators; } }

        public string MatchToValue { get; set; }

        public override ValidateResult Validate()
        {
            return null;
        }

        protected bool EvaluateString(string toEvaluate, bool caseSensitive = false)
        {
            // Null on either side never matches, even for IsNot.
            if (MatchToValue == null || toEvaluate == null)
                return false;

            var comparison = caseSensitive ? String.Equals(MatchToValue, toEvaluate)
                                           : String.Equals(MatchToValue, toEvaluate, StringComparison.OrdinalIgnoreCase);

            if (Operator == (int)NorlaRiaOperatorType.Is)
            {
                return comparison;
            }
            else if (Operator == (int)NorlaRiaOperatorType.IsNot)
            {
                return !comparison;
            }
            else if (Operator == (int)NorlaRiaOperatorType.Contains)
            {
                // Case-insensitive Contains lowercases both sides with the current culture, unlike
                // the ordinal equality above.
                return caseSensitive ? toEvaluate.Contains(MatchToValue) :
                                       toEvaluate.ToLower().Contains(MatchToValue.ToLower());
            }
            else
            {
                // Operators other than Is, IsNot and Contains never match.
                return false;
            }
        }
    }
}
