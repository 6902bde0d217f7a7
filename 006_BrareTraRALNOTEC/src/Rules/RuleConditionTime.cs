/*
 * Rule condition that compares the time of day a job was created against a window. The window is
 * stored as two strings, Value and SecondValue, which TimeOne and TimeTwo parse on each read.
 * Evaluate tests the job's time against them, and Validate rejects windows that are half-filled or
 * reversed.
 */
using System;
using System.Collections.Generic;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionTime : RuleConditionImpl
    {
        /// <summary>
        /// The list holds only comparison and range operators. Strict less-than, strict
        /// greater-than and equality are not offered.
        /// </summary>
        private static List<RuleOperatorType> m_ValidOperators = new List<RuleOperatorType>()
        {
            RuleOperatorType.IsLessThanOrEqual,
            RuleOperatorType.IsGreaterThanOrEqual,
            RuleOperatorType.IsInRange,
            RuleOperatorType.IsNotInRange,
        };

        /// <summary>
        /// Only the TimeOfDay part of Create_DateTime is used, so the date is ignored. For example,
        /// with a window of 08:00 to 17:00, a job created at 18:30 on any day fails IsInRange and
        /// matches IsNotInRange.
        /// </summary>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            switch (this.Operator)
            {
                case RuleOperatorType.IsLessThanOrEqual:
                    // IsLessThanOrEqual compares against the end time, TimeTwo, while
                    // IsGreaterThanOrEqual compares against the start time, TimeOne.
                    return criteria.Job.Create_DateTime.TimeOfDay <= TimeTwo;
                case RuleOperatorType.IsGreaterThanOrEqual:
                    return criteria.Job.Create_DateTime.TimeOfDay >= TimeOne;
                case RuleOperatorType.IsInRange:
                    return criteria.Job.Create_DateTime.TimeOfDay >= TimeOne && criteria.Job.Create_DateTime.TimeOfDay <= TimeTwo;
                case RuleOperatorType.IsNotInRange:
                    // This is the exact complement of IsInRange, so both boundary times count as
                    // inside the window.
                    return criteria.Job.Create_DateTime.TimeOfDay < TimeOne || criteria.Job.Create_DateTime.TimeOfDay > TimeTwo;
            }
            return false;
        }

        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get { return m_ValidOperators; }
        }

        /// <summary>
        /// A valid window needs both values or neither, and a start no later than its end. Because
        /// a reversed window is rejected, a range cannot wrap past midnight.
        /// </summary>
        public override ValidateResult Validate()
        {
            var result = base.Validate();

            if (RuleStringHelper.IsNullOrEmptyStr(this.Value)
                && !RuleStringHelper.IsNullOrEmptyStr(this.SecondValue))
            {
                result.Results.Add(new ValidateResultItem(this.Value, this.SecondValue, ValidationErrorType.InvalidRuleCondition));
            }

            if (!RuleStringHelper.IsNullOrEmptyStr(this.Value)
                && RuleStringHelper.IsNullOrEmptyStr(this.SecondValue))
            {
                result.Results.Add(new ValidateResultItem(this.Value, this.SecondValue, ValidationErrorType.InvalidRuleCondition));
            }

            // Values that fail to parse read as zero here, so an unparseable end time is treated
            // as midnight.
            if (this.TimeOne > this.TimeTwo)
            {
                result.Results.Add(new ValidateResultItem(this.Value, this.SecondValue, ValidationErrorType.InvalidRuleCondition));
            }

            return result;
        }

        public TimeSpan TimeOne
        {
            get { return StringToTime(this.Value); }
            // ToString writes a form that TryParse reads back. For example, eight hours is stored
            // as "08:00:00".
            set { this.Value = value.ToString(); }
        }

        public TimeSpan TimeTwo
        {
            get { return StringToTime(this.SecondValue); }
            set { this.SecondValue = value.ToString(); }
        }

        /// <summary>
        /// Null, empty or unparseable text yields TimeSpan.Zero instead of an error. For example,
        /// "14:30" gives 14 hours 30 minutes.
        /// </summary>
        public static TimeSpan StringToTime(string toConvert)
        {
            TimeSpan time;
            if (string.IsNullOrEmpty(toConvert) || !TimeSpan.TryParse(toConvert, out time))
                return TimeSpan.Zero;

            return time;
        }
    }
}
