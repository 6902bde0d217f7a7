/*
 * Base for conditions that compare one job figure against one or two configured numbers. The
 * bounds are stored in Parameter3 and Parameter4 as decimals and read back as T; EvaluateNumber
 * turns the operator and bounds into a compiled predicate over decimal, and ValidateNonNegative
 * gives derived classes a shared sign check.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public abstract class RuleConditionImplNumeric<T> : RuleConditionImpl
    {
	    private static List<RuleOperatorType> _operators = new List<RuleOperatorType>
	    {
		    RuleOperatorType.Is,
		    RuleOperatorType.IsNot,
		    RuleOperatorType.IsGreaterThan,
		    RuleOperatorType.IsGreaterThanOrEqual,
		    RuleOperatorType.IsLessThan,
		    RuleOperatorType.IsLessThanOrEqual,
		    RuleOperatorType.IsInRange,
		    RuleOperatorType.IsNotInRange,
	    };

	    public override IReadOnlyList<RuleOperatorType> ValidOperators
	    {
		    get { return _operators; }
	    }

	    /// <summary>
	    /// Both values share storage with the base class parameters: setting converts to decimal,
	    /// and getting converts back to T with Convert.ChangeType.
	    /// </summary>
	    public T ValueOne { get { return (T)Convert.ChangeType(Parameter3, typeof(T)); } set { Parameter3 = Convert.ToDecimal(value); } }
        public T ValueTwo { get { return (T)Convert.ChangeType(Parameter4, typeof(T)); } set { Parameter4 = Convert.ToDecimal(value); } }

        protected ValidateResult ValidateNonNegative()
        {
            try
            {
                // ValueOne must be zero or more; ValueTwo is checked only for range operators,
                // where it is the second bound. Example: IsInRange with 5 and -1 fails with
                // badData.
                var evalParam = System.Linq.Expressions.Expression.Constant(Convert.ToDecimal(ValueOne));
                if (((decimal)evalParam.Value) < decimal.Zero)
                    return new ValidateResult(ValidateResultType.badData, "ValueOne");
                if (Operator == RuleOperatorType.IsInRange || Operator == RuleOperatorType.IsNotInRange)
                {
                    evalParam = System.Linq.Expressions.Expression.Constant(Convert.ToDecimal(ValueTwo));
                    if (((decimal)evalParam.Value) < decimal.Zero)
                        return new ValidateResult(ValidateResultType.badData, "ValueOne");
                }
            }
            catch (Exception ex)
            {
                // A conversion that throws, such as a stored value too large for T, is reported as
                // bad data rather than thrown.
                return new ValidateResult(ValidateResultType.badData, "ValueOne");
            }
            return new ValidateResult();
        }

        protected bool EvaluateNumber(decimal compareTo)
        {
            var param = System.Linq.Expressions.Expression.Parameter(typeof(decimal), "x");
            var constant = System.Linq.Expressions.Expression.Constant(Convert.ToDecimal(ValueOne));
            // Both bounds are always passed; GetExpressionBodyNumeric decides from the operator
            // which of them the predicate uses, and the lambda is compiled afresh on each call.
            var secondconstant = System.Linq.Expressions.Expression.Constant(Convert.ToDecimal(ValueTwo));
            var body = GetExpressionBodyNumeric(Operator, param, constant, secondconstant);
            var lambda = System.Linq.Expressions.Expression.Lambda(body, param);
            var func = (Func<decimal, bool>)lambda.Compile();
            return func(compareTo);
        }
    }
}
