/*
 * Shared base for numeric conditions where T is expected to be int or decimal. It holds one or two
 * configured values and the comparison operators, and it compares a job figure as decimal.
 * Subclasses call EvaluateNumber from Evaluate and ValidateNonNegative from Validate.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public abstract class RuleConditionImplNumeric<T> : RuleConditionImpl
    {
        private static List<RuleOperatorType> NUMERIC_VALID_OPERATORS = new List<RuleOperatorType>
        {
            RuleOperatorType.Is,
            RuleOperatorType.IsNot,
            RuleOperatorType.GreaterThan,
            RuleOperatorType.GreaterThanOrEqualTo,
            RuleOperatorType.LessThan,
            RuleOperatorType.LessThanOrEqualTo,
            RuleOperatorType.IsInRange,
            RuleOperatorType.IsNotInRange
        };
        public override IReadOnlyList<RuleOperatorType> ValidOperators { get { return NUMERIC_VALID_OPERATORS; } }

        /// <summary>
        /// ValueOne is the operand of single-value operators and the lower bound of a range;
        /// ValueTwo is read only as the upper bound.
        /// </summary>
        public T ValueOne { get; set; }
        public T ValueTwo { get; set; }

        /// <summary>
        /// The checks depend on the operator: a range needs its start no greater than its end,
        /// while other operators need a non-negative ValueOne. Negative range bounds themselves are
        /// not rejected.
        /// </summary>
        protected ValidateResult ValidateNonNegative()
        {
            var res = new ValidateResult(true);

            if(Operator == RuleOperatorType.IsInRange || Operator == RuleOperatorType.IsNotInRange)
            {
                decimal valOne = 0, valTwo = 0;

                // Each flag is true only when T matches and the value parses, copying it into
                // decimal; for any other T all flags stay false and no error is added.
                var isInt1 = (typeof(T) == typeof(int)) && decimal.TryParse(((int?)(ValueOne as object) ?? 0).ToString(), out valOne);
                var isInt2 = (typeof(T) == typeof(int)) && decimal.TryParse(((int?)(ValueTwo as object) ?? 0).ToString(), out valTwo);
                var isDec1 = (typeof(T) == typeof(decimal)) && decimal.TryParse(((decimal?)(ValueOne as object) ?? 0M).ToString(), out valOne);
                var isDec2 = (typeof(T) == typeof(decimal)) && decimal.TryParse(((decimal?)(ValueTwo as object) ?? 0M).ToString(), out valTwo);

                if ((isInt1 && isInt2) || (isDec1 && isDec2))
                {
                    // For example, the bounds 5 and 3 fail because 3 < 5; the bounds 3 and 3 pass.
                    if(valTwo < valOne)
                    {
                        res.Valid = false;
                        res.AddError(this, "Starting range value cannot be larger than ending range value", ValidationErrorType.EntityError);
                    }
                }
            } 
            else
            {
                decimal compareVal = 0;
                var isInt = (typeof(T) == typeof(int)) && decimal.TryParse(((int?)(ValueOne as object) ?? 0).ToString(), out compareVal);
                var isDec = (typeof(T) == typeof(decimal)) && decimal.TryParse(((decimal?)(ValueOne as object) ?? 0M).ToString(), out compareVal);
                // For example, ValueOne = -2 with GreaterThan adds the error; ValueTwo is not
                // examined for single-value operators.
                if((isInt || isDec) && compareVal < 0)
                {
                    res.Valid = false;
                    res.AddError(this, "Value cannot be negative", ValidationErrorType.EntityError);
                }
            }

            return res;
        }

        /// <summary>
        /// Converts the configured values with Convert.ToDecimal on every call and compares them
        /// with the job figure; int job figures widen implicitly to decimal at the call site.
        /// </summary>
        protected bool EvaluateNumber(decimal compareTo)
        {
            switch(Operator)
            {
                case RuleOperatorType.Is:
                    return (compareTo == Convert.ToDecimal(ValueOne));
                case RuleOperatorType.IsNot:
                    return (compareTo != Convert.ToDecimal(ValueOne));
                case RuleOperatorType.GreaterThan:
                    return (compareTo > Convert.ToDecimal(ValueOne));
                case RuleOperatorType.GreaterThanOrEqualTo:
                    return (compareTo >= Convert.ToDecimal(ValueOne));
                case RuleOperatorType.LessThan:
                    return (compareTo < Convert.ToDecimal(ValueOne));
                case RuleOperatorType.LessThanOrEqualTo:
                    return (compareTo <= Convert.ToDecimal(ValueOne));
                case RuleOperatorType.IsInRange:
                    // The bounds are inclusive: with 10 and 20, both 10 and 20 match, and 21 does
                    // not. ValueOne is treated as the lower bound, which ValidateNonNegative
                    // checks.
                    return Convert.ToDecimal(ValueOne) <= compareTo && compareTo <= Convert.ToDecimal(ValueTwo);
                case RuleOperatorType.IsNotInRange:
                    return !(Convert.ToDecimal(ValueOne) <= compareTo && compareTo <= Convert.ToDecimal(ValueTwo));
                // Reached for operators outside the numeric set, such as Contains.
                default:
                    throw new ArgumentException("Invalid rule comparison " + Operator.ToString());
            }
        }
    }
}
