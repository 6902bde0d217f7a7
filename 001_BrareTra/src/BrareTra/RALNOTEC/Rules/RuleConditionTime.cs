using System;
using System.Collections.Generic;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition for checking the time of day
    /// </summary>
    public partial class RuleConditionTime : RuleConditionImpl 
    {
        //Ignore Equals and Not Equals as that is meaningless. Things happen over time, not in discrete intervals
        private static readonly List<RuleOperatorType> _ValidOperators = new List<RuleOperatorType>()
        {
            RuleOperatorType.IsLessThanOrEqual,
            RuleOperatorType.IsGreaterThanOrEqual,
            RuleOperatorType.IsInRange,
            RuleOperatorType.IsNotInRange
        };

        /// <summary>
        /// The time is taken from when rule processing started, not from the current clock, so
        /// every condition in one pass sees the same moment.
        /// </summary>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            DateTime timeNow = criteria.RulesStarted;
            if (!InDateRange(timeNow))
                return false;

            // Only the time of day counts, so 23:30 on any date compares the same.
            TimeSpan total = timeNow.TimeOfDay;
            // Both bounds include TimeOne, so a job at exactly 17:00 passes both "<= 17:00" and
            // ">= 17:00".
            bool greater = total >= TimeOne;
            bool less = total <= TimeOne;

            if (Operator == RuleOperatorType.IsLessThanOrEqual)
                return less;
            if (Operator == RuleOperatorType.IsGreaterThanOrEqual)
                return greater;

            // The range only works when TimeOne <= TimeTwo, which Validate ensures by swapping. A
            // span across midnight such as 22:00 to 06:00 becomes 06:00 to 22:00, which is the
            // opposite window.
            bool between = total >= TimeOne && total <= TimeTwo;
            if (Operator == RuleOperatorType.IsInRange)
                return between;
            if (Operator == RuleOperatorType.IsNotInRange)
                return !between;

            return false;
        }

        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get { return _ValidOperators; }
        }

        /// <summary>
        /// Validate may change TimeOne and TimeTwo, so it must run before Evaluate for range
        /// operators.
        /// </summary>
        public override ValidateResult Validate()
        {
            ValidateResult result = base.Validate();
            if (result != null)
                return result;

            //Check that they both aren't 00:00
            if (TimeOne == TimeSpan.Zero && TimeTwo == TimeSpan.Zero)
            {
                var invalid = new ValidateResult();
                invalid.AddError("Both times are 00:00.", "TimeOne");
                return invalid;
            }

            //Swap times if needed
            if (Operator == RuleOperatorType.IsInRange || Operator == RuleOperatorType.IsNotInRange)
            {
                // For example, 18:00 and 08:00 are stored as 08:00 and 18:00. Both ends stay
                // inclusive.
                if (TimeOne > TimeTwo)
                {
                    TimeSpan swap = TimeTwo;
                    TimeTwo = TimeOne;
                    TimeOne = swap;
                }
            }

            return null;
        }

        /// <summary>
        /// Timespan value 1
        /// </summary>
public TimeSpan TimeOne { get { return StringToTime(Parameter1); } set { Parameter1 = value.ToString(); } }

        /// <summary>
        /// Only used for Not In Range and In Range
        /// </summary>
public TimeSpan TimeTwo { get { return StringToTime(Parameter2); } set { Parameter2 = value.ToString(); } }

        /// <summary>
        /// Convert a string to a TimeSpan returning a default one if the cast fails.
        /// Format is expected as: hh:mm or hh:mm:ss
        /// </summary>
        public static TimeSpan StringToTime(string toConvert)
        {
            // Null, empty or unparseable input gives 00:00. If both times end up as 00:00,
            // Validate rejects the condition.
            if (String.IsNullOrEmpty(toConvert))
                return new TimeSpan();
            //Day is ignored on purpose, we only care about hour/minute/second
            DateTime dateTime;
            // Any date part in the text is dropped. Text holding only a date gives 00:00.
            if (DateTime.TryParse(toConvert, out dateTime))
                return dateTime.TimeOfDay;
            return new TimeSpan();
        }
    }
}
