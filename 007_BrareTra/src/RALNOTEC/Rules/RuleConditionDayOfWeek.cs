/*
 * Condition on the weekday a job was created, taken after converting its UTC create date into the
 * application's time zone. Is and IsNot compare against DayOne only; the range operators test
 * whether the day lies between DayOne and DayTwo in DayOfWeek order, Sunday = 0 through Saturday =
 * 6.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionDayOfWeek : RuleConditionImpl
    {
        /// <summary>
        /// Operators this condition accepts; there are no ordering comparisons such as GreaterThan.
        /// </summary>
        private static List<RuleOperatorType> BITWISE_VALID_OPERATORS = new List<RuleOperatorType>
        {
            RuleOperatorType.Is,
            RuleOperatorType.IsNot,
            RuleOperatorType.IsInRange,
            RuleOperatorType.IsNotInRange
        };

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Every branch converts CreateDate the same way. In the final branch the equality with
            // DayOne is compared against Operator == IsNot, which inverts the match for IsNot.
            if (Operator == RuleOperatorType.IsInRange)
                return EvaluateInRange(TimeZoneInfo.ConvertTimeFromUtc(criteria.JobData.CreateDate, ApplicationInstance.TimeZoneInfo).DayOfWeek);
            else if (Operator == RuleOperatorType.IsNotInRange)
                return EvaluateNotInRange(TimeZoneInfo.ConvertTimeFromUtc(criteria.JobData.CreateDate, ApplicationInstance.TimeZoneInfo).DayOfWeek);
            else
                return ((int)(TimeZoneInfo.ConvertTimeFromUtc(criteria.JobData.CreateDate, ApplicationInstance.TimeZoneInfo).DayOfWeek) == (int)DayOne) != (Operator == RuleOperatorType.IsNot);
        }

        public override IReadOnlyList<RuleOperatorType> ValidOperators { get { return BITWISE_VALID_OPERATORS; } }

        /// <summary>
        /// Every DayOne/DayTwo pair is accepted, since EvaluateInRange orders the two days itself.
        /// </summary>
        public override ValidateResult Validate()
        {
            var result = new ValidateResult(true);
            return result;
        }

        public DayOfWeek DayOne { get; set; }
        public DayOfWeek DayTwo { get; set; }

        public bool EvaluateInRange(DayOfWeek currentDay)
        {
            DayOfWeek rangeStart;
            DayOfWeek rangeEnd;
            // The days may be given in either order; the smaller becomes the start, so a range
            // never wraps past Saturday: Friday to Monday is treated as Monday (1) through Friday
            // (5).
            if (DayOne < DayTwo)
            {
                rangeStart = DayOne;
                rangeEnd = DayTwo;
            } else
            {
                rangeStart = DayTwo;
                rangeEnd = DayOne;
            }

            // Both bounds are inclusive: Monday to Friday matches Monday and Friday but not Sunday
            // (0).
            var currentDayInt = (int)(currentDay);
            return (int)rangeStart <= currentDayInt && (int)rangeEnd >= currentDayInt;
        }

        public bool EvaluateNotInRange(DayOfWeek currentDay)
        {
            return !EvaluateInRange(currentDay);
        }

    }
}
