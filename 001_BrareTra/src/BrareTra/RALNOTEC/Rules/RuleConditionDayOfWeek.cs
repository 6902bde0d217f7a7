/*
 * Matches the weekday of the rule check time against one day or a wrap-around span of days kept in
 * the generic parameter slots. Is and IsNot go through a compiled string expression built by the
 * base class, while the range operators walk the calendar from DayOne. Validate accepts only the
 * four listed operators and a defined DayOne.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BrareTra.RALNOTEC.Base;
using BrareTra.RALNOTEC.Models;
using IxmeNo.Artifacts.Extensions;

namespace BrareTra.RALNOTEC.Rules
{
    public partial class RuleConditionDayOfWeek : RuleConditionImpl
    {
        /// <summary>
        /// Also returned as ValidOperators, so the operator check in Validate and the list offered
        /// to callers stay the same.
        /// </summary>
        static List<RuleOperatorType> operators = new List<RuleOperatorType>
	    {
		    RuleOperatorType.Is,
		    RuleOperatorType.IsNot,
		    RuleOperatorType.IsInRange,
		    RuleOperatorType.IsNotInRange,
	    };

        public RuleConditionDayOfWeek()
		{
			
		}

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // a range runs from DayOne round the week to DayTwo (Friday to Monday: the weekend)
            if (Operator == RuleOperatorType.IsInRange)
                return EvaluateInRange(criteria.CheckTime.DayOfWeek);
            if (Operator == RuleOperatorType.IsNotInRange)
                return EvaluateNotInRange(criteria.CheckTime.DayOfWeek);

            // Days are compared by their enum value strings, so the check day and both configured
            // days are converted the same way.
            var day = criteria.CheckTime.DayOfWeek.ToEnumValueString();

            var eval = System.Linq.Expressions.Expression.Parameter(typeof(string), "x");
            var expDayOne = System.Linq.Expressions.Expression.Constant(DayOne.ToEnumValueString());
            var expDayTwo = System.Linq.Expressions.Expression.Constant(DayTwo.ToEnumValueString());
            var body = GetExpressionBodyString(Operator, eval, expDayOne, expDayTwo);
            var lambda = System.Linq.Expressions.Expression.Lambda(body, eval);
            // The expression is rebuilt and compiled on every call.
            var func = (Func<string, bool>)lambda.Compile();

            return func(day);
        }

        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get { return operators; }
        }

        public override ValidateResult Validate()
        {
	        var day = DayOne;
	        return !operators.Contains(Operator) ? new ValidateResult(ValidateResultType.badField, "Operator") :
		        !Enum.IsDefined(typeof (DayOfWeek), day)? new ValidateResult(ValidateResultType.badData, "DayOne") : new ValidateResult();
        }

        /// <summary>
        /// Day of the week.
        /// </summary>
        public DayOfWeek DayOne
        {
            get
            {
	            return (DayOfWeek)(int)Parameter3;
            }
            set 
            {
	            Parameter3 = (int)value;
            }
        }

        /// <summary>
        /// Day of the week.
        /// </summary>
        public DayOfWeek DayTwo
        {
            get
            {
	            return (DayOfWeek)(int)Parameter4;
            }
            set
            {
	            Parameter4 = (int)value;
            }
        }

		public bool EvaluateInRange(DayOfWeek currentDay)
		{
			// Stepping forward from today finds a real date on DayOne, and up to seven days are
			// walked from there; the check day is tested before DayTwo stops the walk, so DayTwo
			// is included. Example: Friday to Monday accepts Sunday, but Tuesday meets Monday
			// first and fails.
			var day = APDateTime.CreateToday();

			while (day.DayOfWeek != DayOne)
			{
				day = day.AddDays(1);
			}

			var end = day.AddDays(7);
			while (day < end)
			{
				if (day.DayOfWeek == currentDay)
				{
					return true;
				}
				if (day.DayOfWeek == DayTwo)
				{
					return false;
				}
				day = day.AddDays(1);
			}

			return false;
		}

		public bool EvaluateNotInRange(DayOfWeek currentDay)
		{
			return !EvaluateInRange(currentDay);
		}
	}
}
