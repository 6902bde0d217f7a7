/*
 * Gives the partial condition classes second names for fields they already store: the operator,
 * the counts in ValueOne and ValueTwo, MatchToValue, MatchToObjectId, the day, the job source, the
 * colour and duplex settings, and the time condition's parameters. No state is added, and every
 * setter writes through to the stored field, so both names always agree. The nullable threshold
 * properties store null as the type's default. Their upper ends read as null unless the operator
 * is a range. The time condition keeps both dates in Parameter5 as one string and rebuilds it
 * whole on each set.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // What the rule editors' condition mappers (001 Web/ViewModels/Rule/*ConditionMapper) read and write on a
    // condition under their names: the operator, and each count's value (ValueOne) and, for a range, its upper
    // end (ValueTwo).
    public abstract partial class RuleConditionImpl
    {
        /// <summary>
        /// Another name for Operator, so setting it also changes IsRange and what the range getters
        /// below return.
        /// </summary>
        public RuleOperatorType OperatorType { get { return Operator; } set { Operator = value; } }

        /// <summary>Whether the operator compares with a range, which ValueTwo ends.</summary>
        protected bool IsRange
        {
            get { return Operator == RuleOperatorType.IsInRange || Operator == RuleOperatorType.IsNotInRange; }
        }
    }

    public partial class RuleConditionCopies
    {
        public int CopyCount { get { return ValueOne; } set { ValueOne = value; } }
    }

    public partial class RuleConditionColorPages
    {
        public int ColorPageCount { get { return ValueOne; } set { ValueOne = value; } }
    }

    public partial class RuleConditionColorUnits
    {
        public decimal ColorUnitCount { get { return ValueOne; } set { ValueOne = value; } }
    }

    public partial class RuleConditionJobNupValue
    {
        public int JobNupValue { get { return ValueOne; } set { ValueOne = value; } }
    }

    public partial class RuleConditionMonoPages
    {
        public int NumberOfPages { get { return ValueOne; } set { ValueOne = value; } }
    }

    public partial class RuleConditionMonoUnits
    {
        public decimal Value { get { return ValueOne; } set { ValueOne = value; } }
        /// <summary>
        /// AltValue has no range check: it returns ValueTwo whatever the operator is.
        /// </summary>
        public decimal AltValue { get { return ValueTwo; } set { ValueTwo = value; } }
    }

    public partial class RuleConditionTotalCost
    {
        /// <summary>
        /// Setting null stores 0 through GetValueOrDefault, so reading afterwards gives 0, not
        /// null.
        /// </summary>
        public decimal? ThresholdTotalCost { get { return ValueOne; } set { ValueOne = value.GetValueOrDefault(); } }
        /// <summary>
        /// With IsInRange or IsNotInRange this returns ValueTwo. With any other operator it returns
        /// null, though ValueTwo keeps its value, and the setter writes ValueTwo whatever the
        /// operator.
        /// </summary>
        public decimal? MaxThresholdTotalCost { get { return IsRange ? ValueTwo : (decimal?)null; } set { ValueTwo = value.GetValueOrDefault(); } }
    }

    public partial class RuleConditionTotalPages
    {
        public int? ThresholdTotalPages { get { return ValueOne; } set { ValueOne = value.GetValueOrDefault(); } }
        /// <summary>
        /// Same pattern as the total cost pair, for whole numbers: null is stored as 0, and the
        /// maximum reads as null unless the operator is a range.
        /// </summary>
        public int? MaxThresholdTotalPages { get { return IsRange ? ValueTwo : (int?)null; } set { ValueTwo = value.GetValueOrDefault(); } }
    }

    public partial class RuleConditionTotalUnits
    {
        public decimal? ThresholdTotalUnits { get { return ValueOne; } set { ValueOne = value.GetValueOrDefault(); } }
        /// <summary>
        /// Same pattern again for units: null is stored as 0m, and the maximum reads as null
        /// outside a range.
        /// </summary>
        public decimal? MaxThresholdTotalUnits { get { return IsRange ? ValueTwo : (decimal?)null; } set { ValueTwo = value.GetValueOrDefault(); } }
    }
}

namespace BrareTra.RALNOTEC.Rules
{
    using System;

    public partial class RuleConditionComputerName
    {
        public string ComputerName { get { return MatchToValue; } set { MatchToValue = value; } }
    }

    public partial class RuleConditionDocumentTitle
    {
        public string DocumentTitle { get { return MatchToValue; } set { MatchToValue = value; } }
    }

    public partial class RuleConditionDayOfWeek
    {
        /// <summary>
        /// This is System.DayOfWeek, brought in by the using inside this namespace block.
        /// </summary>
        public DayOfWeek DayOfWeek { get { return DayOne; } set { DayOne = value; } }
    }

    public partial class RuleConditionJobFrom
    {
        public PATransactionFrom JobFromSetting { get { return TransactionFrom; } set { TransactionFrom = value; } }
    }

    public partial class RuleConditionDriverColorMode
    {
        public bool ColorModeSetting { get { return InColorMode; } set { InColorMode = value; } }
    }

    public partial class RuleConditionSecure
    {
        /// <summary>Whether the condition holds for jobs that are being secured (Is) or for the others (IsNot).</summary>
        public bool Secure { get { return Operator == RuleOperatorType.Is; } }
    }
}

namespace BrareTra.RALNOTEC.Rules
{
    // The chosen object of an object condition (MatchToObjectId) and a duplexed condition's setting, under the
    // names their mappers (User/UserGroup/UserProfile/Printer/PrinterGroup/OtherRule/JobDuplexed ConditionMapper) give them.
    public partial class RuleConditionUser
    {
        public int UserId { get { return MatchToObjectId; } set { MatchToObjectId = value; } }
    }

    public partial class RuleConditionUserGroup
    {
        public int GroupId { get { return MatchToObjectId; } set { MatchToObjectId = value; } }
    }

    public partial class RuleConditionUserProfile
    {
        public int ProfileId { get { return MatchToObjectId; } set { MatchToObjectId = value; } }
    }

    public partial class RuleConditionPrinter
    {
        public int PrinterId { get { return MatchToObjectId; } set { MatchToObjectId = value; } }
    }

    public partial class RuleConditionPrinterGroup
    {
        public int GroupId { get { return MatchToObjectId; } set { MatchToObjectId = value; } }
    }

    public partial class RuleConditionOtherRule
    {
        public int RuleId { get { return MatchToObjectId; } set { MatchToObjectId = value; } }
    }

    public partial class RuleConditionJobDuplexed
    {
        public bool JobIsDuplexSetting { get { return Duplexed; } set { Duplexed = value; } }
    }
}

namespace BrareTra.RALNOTEC.Rules
{
    using System;
    using System.Globalization;

    // A time condition's times as its mapper (TimeConditionMapper) names them (none while unset), and the dates
    // it holds between: Parameter5, an ISO 8601 interval of days ("2026-12-01/2026-12-31"), either end open.
    public partial class RuleConditionTime
    {
        /// <summary>
        /// Null while Parameter1 is null or empty, otherwise TimeOne. The setter writes
        /// TimeSpan.ToString(), so 8.5 hours is stored as "08:30:00", and null clears it.
        /// </summary>
        public TimeSpan? TimeFrom { get { return string.IsNullOrEmpty(Parameter1) ? (TimeSpan?)null : TimeOne; } set { Parameter1 = value == null ? null : value.ToString(); } }
        public TimeSpan? TimeTo { get { return string.IsNullOrEmpty(Parameter2) ? (TimeSpan?)null : TimeTwo; } set { Parameter2 = value == null ? null : value.ToString(); } }
        /// <summary>
        /// Each date setter rebuilds all of Parameter5 from the new end and the other end's current
        /// value, so setting DateFrom leaves DateTo as it was.
        /// </summary>
        public DateTime? DateFrom { get { return DateRangeEnd(0); } set { Parameter5 = DateRange(value, DateTo); } }
        public DateTime? DateTo { get { return DateRangeEnd(1); } set { Parameter5 = DateRange(DateFrom, value); } }

        /// <summary>Whether the day lies between the condition's dates.</summary>
        private bool InDateRange(DateTime day)
        {
            // Compares only day.Date against dates parsed at midnight, so both ends are inclusive
            // and an open end lets every day through.
            return (!DateFrom.HasValue || day.Date >= DateFrom.Value) && (!DateTo.HasValue || day.Date <= DateTo.Value);
        }

        private DateTime? DateRangeEnd(int end)
        {
            // A null Parameter5 reads as empty text, which splits into a single part, so both ends
            // come back null. Text without exactly one slash also gives null for both ends. An
            // empty side fails to parse, which makes that end alone null.
            var ends = (Parameter5 ?? "").Split('/');
            DateTime day;
            return ends.Length == 2 && DateTime.TryParseExact(ends[end], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day) ? day : (DateTime?)null;
        }

        private static string DateRange(DateTime? from, DateTime? to)
        {
            // string.Format writes a null argument as empty text, so a missing end leaves its side
            // of the slash empty; setting only the start gives "start/". Both null sets Parameter5
            // to null.
            return from == null && to == null ? null : string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd}/{1:yyyy-MM-dd}", from, to);
        }
    }
}
