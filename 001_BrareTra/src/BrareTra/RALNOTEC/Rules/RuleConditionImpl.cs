/*
 * Base classes for rule conditions stored as RuleCondition rows: each subclass takes its condition
 * type from its own class name, declares the operators it accepts, and implements Evaluate against
 * a RuleCriteria. RuleConditionImplObject keeps one chosen object id in ForeignId.
 * RuleConditionImplString keeps the match text in Parameter1 and compares it with a job string.
 * Two static helpers build expression trees for numeric and string comparisons.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace BrareTra.RALNOTEC.Rules
{
    [NotMapped]
    public abstract partial class RuleConditionImpl : RuleCondition
    {
        /// <summary>
        /// Each condition class is named after its type: RuleCondition + the RuleConditionType
        /// name.
        /// </summary>
        protected RuleConditionImpl()
        {
            // A subclass named RuleConditionApplicationName gets ApplicationName; Enum.Parse
            // throws if the rest of the name is not a RuleConditionType member.
            ConditionType = (RuleConditionType)Enum.Parse(typeof(RuleConditionType), GetType().Name.Substring("RuleCondition".Length));
        }

        /// <summary>
        /// Returns whether the job in the criteria meets this condition.
        /// </summary>
        internal abstract bool Evaluate(RuleCriteria criteria);

        /// <summary>
        /// The stored RuleCondition.ConditionType, as the enum.
        /// </summary>
        public new RuleConditionType ConditionType
        {
            // Hides the base integer property; the enum is cast to and from the stored int.
            get { return (RuleConditionType)base.ConditionType; }
            protected set { base.ConditionType = (int)value; }
        }

        public virtual string ConditionName
        {
            // Gives null when the stored int matches no member.
            get { return Enum.GetName(typeof(RuleConditionType), ConditionType); }
        }

        public abstract IReadOnlyList<RuleOperatorType> ValidOperators { get; }

        public override ValidateResult Validate()
        {
            // No checks are made; null is returned.
            return null;
        }

        /// <summary>
        /// Builds the comparison of x against the first value (and the second for the range
        /// operators); both ends of a range are inclusive.
        /// </summary>
        protected static Expression GetExpressionBodyNumeric(RuleOperatorType op, ParameterExpression x, Expression one, Expression two)
        {
            switch (op)
            {
                case RuleOperatorType.Is: return Expression.Equal(x, one);
                case RuleOperatorType.IsNot: return Expression.NotEqual(x, one);
                case RuleOperatorType.IsGreaterThan: return Expression.GreaterThan(x, one);
                case RuleOperatorType.IsGreaterThanOrEqual: return Expression.GreaterThanOrEqual(x, one);
                case RuleOperatorType.IsLessThan: return Expression.LessThan(x, one);
                case RuleOperatorType.IsLessThanOrEqual: return Expression.LessThanOrEqual(x, one);
                // E.g. with bounds 1 and 5, x = 5 matches IsInRange and x = 6 matches
                // IsNotInRange.
                case RuleOperatorType.IsInRange: return Expression.AndAlso(Expression.GreaterThanOrEqual(x, one), Expression.LessThanOrEqual(x, two));
                case RuleOperatorType.IsNotInRange: return Expression.OrElse(Expression.LessThan(x, one), Expression.GreaterThan(x, two));
                // Operators without a case produce a constant false, so such a condition never
                // matches.
                default: return Expression.Constant(false);
            }
        }

        /// <summary>
        /// String form of the above: ranges compare ordinally.
        /// </summary>
        protected static Expression GetExpressionBodyString(RuleOperatorType op, ParameterExpression x, Expression one, Expression two)
        {
            // CompareOrdinal returns a negative, zero or positive number, so the range tests
            // compare its result with zero.
            Expression compare(Expression other) => Expression.Call(typeof(string).GetMethod("CompareOrdinal", new[] { typeof(string), typeof(string) }), x, other);
            var zero = Expression.Constant(0);
            switch (op)
            {
                // Is and IsNot use the string equality operators, so they are case-sensitive.
                case RuleOperatorType.Is: return Expression.Equal(x, one);
                case RuleOperatorType.IsNot: return Expression.NotEqual(x, one);
                // E.g. from "b" to "d": "c" is in range and "e" is not, and ordinal order puts "B"
                // before "b", so "B" is outside.
                case RuleOperatorType.IsInRange: return Expression.AndAlso(Expression.GreaterThanOrEqual(compare(one), zero), Expression.LessThanOrEqual(compare(two), zero));
                case RuleOperatorType.IsNotInRange: return Expression.OrElse(Expression.LessThan(compare(one), zero), Expression.GreaterThan(compare(two), zero));
                default: return Expression.Constant(false);
            }
        }
    }

    public abstract class RuleConditionImplObject : RuleConditionImpl
    {
        /// <summary>
        /// Object conditions accept only Is and IsNot.
        /// </summary>
        private static List<RuleOperatorType> _validOperators = new List<RuleOperatorType> { RuleOperatorType.Is, RuleOperatorType.IsNot };

        public override IReadOnlyList<RuleOperatorType> ValidOperators { get { return _validOperators; } }

        /// <summary>
        /// Reads 0 when no id is stored.
        /// </summary>
        public int MatchToObjectId { get { return ForeignId ?? 0; } set { ForeignId = value; } }

        /// <summary>
        /// The chosen object ids; a stored condition holds one, in ForeignId.
        /// </summary>
        public List<int> ValidValuesInt { get { return ForeignId.HasValue ? new List<int> { ForeignId.Value } : new List<int>(); } }

        /// <summary>
        /// A new list is returned on each read, so changes to it are not stored.
        /// </summary>
        public List<int> ValidValues { get { return ValidValuesInt; } }

        /// <summary>
        /// The kind of object the chosen ids name.
        /// </summary>
        public ValidObjectTypes ValidObjectType { get; protected set; }

        public enum ValidObjectTypes
        {
            None,
            User,
            Printer,
            PrinterProfile
        }

        public override ValidateResult Validate()
        {
            return null;
        }
    }

    public abstract class RuleConditionImplString : RuleConditionImpl
    {
        /// <summary>
        /// Operators accepted by string conditions.
        /// </summary>
        private static List<RuleOperatorType> _validOperators = new List<RuleOperatorType> { RuleOperatorType.Is, RuleOperatorType.IsNot, RuleOperatorType.Contains };

        public override IReadOnlyList<RuleOperatorType> ValidOperators { get { return _validOperators; } }

        public string MatchToValue { get { return Parameter1; } set { Parameter1 = value; } }

        public override ValidateResult Validate()
        {
            return null;
        }

        /// <summary>
        /// A null match text or input gives false for every operator, IsNot included.
        /// </summary>
        protected bool EvaluateString(string toEvaluate, bool caseSensitive = false)
        {
            if (MatchToValue == null || toEvaluate == null)
                return false;

            // Unless caseSensitive is set, Is and IsNot compare ordinally ignoring case.
            var comparison = caseSensitive ? String.Equals(MatchToValue, toEvaluate)
                                           : String.Equals(MatchToValue, toEvaluate, StringComparison.OrdinalIgnoreCase);

            if (Operator == RuleOperatorType.Is)
            {
                return comparison;
            }
            else if (Operator == RuleOperatorType.IsNot)
            {
                return !comparison;
            }
            else if (Operator == RuleOperatorType.Contains)
            {
                // The case-insensitive branch lowercases both strings with the current culture;
                // e.g. "Word" contains "OR".
                return caseSensitive ? toEvaluate.Contains(MatchToValue) :
                                       toEvaluate.ToLower().Contains(MatchToValue.ToLower());
            }
            else
            {
                // Operators other than these three give false.
                return false;
            }
        }
    }
}
