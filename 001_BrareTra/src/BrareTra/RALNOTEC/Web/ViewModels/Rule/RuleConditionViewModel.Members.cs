namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    using System;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Rules;

    /// <summary>
    /// The condition form's fields under the names the condition mappers (*ConditionMapper) give them.
    /// </summary>
    public partial class RuleConditionViewModel
    {
        public RuleOperatorType OperatorType { get { return Operator; } set { Operator = value; } }

        // the condition's type and rule under the names the rule screen (RuleController) gives them
        public RuleConditionType Type { get { return ConditionType; } set { ConditionType = value; } }
        public int RuleId { get { return CustomRuleId; } set { CustomRuleId = value; } }

        /// <summary>What the condition looks at, as its display text names it (the condition's name).</summary>
        public string ObserverName { get { return ConditionName; } set { ConditionName = value; } }

        public string DisplayText { get { return ConditionDisplayText; } set { ConditionDisplayText = value; } }

        /// <summary>
        /// The condition's value as text, in its type's field: the text a text condition matches, the day, where the
        /// job is from (as its editor posts it, the first parameter), whether the driver prints in colour or the job is duplexed
        /// (the amount: not 0), the amount of a condition on a decimal (costs, units),
        /// else the number.
        /// </summary>
        public string ValueOne
        {
            get
            {
                switch (ConditionType)
                {
                    case RuleConditionType.DayOfWeek: return DayOne.ToString();
                    case RuleConditionType.JobFrom: return Parameters.Count > 0 ? Parameters[0] : TransactionFrom.ToString();
                    case RuleConditionType.DriverColorMode: return ColorMode.ToString();
                    case RuleConditionType.JobDuplexed: return (DecimalValueOne != 0).ToString();
                }
                var domain = Domain;
                if (domain is RuleConditionImplString)
                    return StringToMatch;
                return domain is RuleConditionImplNumeric<decimal> ? DecimalValueOne.ToString() : IntegerValueOne.ToString();
            }
            set
            {
                switch (ConditionType)
                {
                    case RuleConditionType.DayOfWeek: DayOne = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), value); return;
                    case RuleConditionType.JobFrom: TransactionFrom = (PATransactionFrom)Enum.Parse(typeof(PATransactionFrom), value); return;
                    case RuleConditionType.DriverColorMode: ColorMode = bool.Parse(value); return;
                    case RuleConditionType.JobDuplexed: DecimalValueOne = bool.Parse(value) ? 1 : 0; return;
                }
                var domain = Domain;
                if (domain is RuleConditionImplString)
                    StringToMatch = value;
                else if (domain is RuleConditionImplNumeric<decimal>)
                    DecimalValueOne = decimal.Parse(value);
                else
                    IntegerValueOne = int.Parse(value);
            }
        }

        /// <summary>The rules engine's condition class of the type.</summary>
        private RuleCondition Domain
        {
            get { return new RuleCondition { ConditionType = (int)ConditionType }.ToDerived(); }
        }

        /// <summary>Whether the job was printed to a file: unset, the operator alone tells (PrintedToFileConditionMapper).</summary>
        public bool? PrintedToFile { get; set; }

        public bool Secure { get; set; }

        public decimal? ThresholdTotalCost1 { get { return DecimalValueOne; } set { DecimalValueOne = value.GetValueOrDefault(); } }
        public decimal? ThresholdTotalCost2 { get { return DecimalValueTwo; } set { DecimalValueTwo = value.GetValueOrDefault(); } }
        public decimal? ThresholdTotalUnits1 { get { return DecimalValueOne; } set { DecimalValueOne = value.GetValueOrDefault(); } }
        public decimal? ThresholdTotalUnits2 { get { return DecimalValueTwo; } set { DecimalValueTwo = value.GetValueOrDefault(); } }
        public int? ThresholdTotalPages1 { get { return IntegerValueOne; } set { IntegerValueOne = value.GetValueOrDefault(); } }
        public int? ThresholdTotalPages2 { get { return IntegerValueTwo; } set { IntegerValueTwo = value.GetValueOrDefault(); } }
        public int? NumberOfPages { get { return IntegerValueOne; } set { IntegerValueOne = value.GetValueOrDefault(); } }
        public decimal? Value { get { return DecimalValueOne; } set { DecimalValueOne = value.GetValueOrDefault(); } }
        public decimal? AltValue { get { return DecimalValueTwo; } set { DecimalValueTwo = value.GetValueOrDefault(); } }

        // The chosen object of an object condition (ReferencedObjectId, the form's object list) under the names
        // its mapper (User/UserGroup/UserProfile/Printer/PrinterGroup/OtherRule ConditionMapper) gives it, and
        // what the mapper shows of the object.
        public int ReportUserID { get { return ReferencedObjectId; } set { ReferencedObjectId = value; } }
        public string ReportUser { get; set; }
        public int? ReportGroupID { get { return ChosenObjectId; } set { ReferencedObjectId = value.GetValueOrDefault(); } }
        public SelectListItemExtended ReportGroup { get; set; }
        public int ReportProfileID { get { return ReferencedObjectId; } set { ReferencedObjectId = value; } }
        public SelectListItemExtended ReportProfile { get; set; }
        public int? PrinterId { get { return ChosenObjectId; } set { ReferencedObjectId = value.GetValueOrDefault(); } }
        public string PrinterName { get; set; }
        public int? GroupId { get { return ChosenObjectId; } set { ReferencedObjectId = value.GetValueOrDefault(); } }
        public string GroupName { get; set; }
        public int? OtherRuleId { get { return ChosenObjectId; } set { ReferencedObjectId = value.GetValueOrDefault(); } }

        /// <summary>When the chosen printer or group was created.</summary>
        public DateTime? CreatedAt { get; set; }

        // A time condition's range as its mapper (TimeConditionMapper) shows it: each time as text in the pattern it
        // is written in (TimeFromFormat), each date as text; and their values, read from the text, else as set.
        public string TimeFrom { get; set; }
        public string TimeFromFormat { get; set; }
        public DateTime? TimeFromDateTime { get { return Parsed(TimeFrom, TimeFromFormat) ?? _timeFrom; } set { _timeFrom = value; } }
        public string TimeTo { get; set; }
        public string TimeToFormat { get; set; }
        public DateTime? TimeToDateTime { get { return Parsed(TimeTo, TimeToFormat) ?? _timeTo; } set { _timeTo = value; } }
        public string DateFrom { get; set; }
        public DateTime? DateFromDateTime { get { return Parsed(DateFrom, null) ?? _dateFrom; } set { _dateFrom = value; } }
        public string DateTo { get; set; }
        public DateTime? DateToDateTime { get { return Parsed(DateTo, null) ?? _dateTo; } set { _dateTo = value; } }
        private DateTime? _timeFrom, _timeTo, _dateFrom, _dateTo;

        /// <summary>The text as a date or time: in its pattern, else as the culture writes one; null when it is none.</summary>
        private static DateTime? Parsed(string text, string pattern)
        {
            DateTime parsed;
            if (string.IsNullOrEmpty(text))
                return null;
            return (pattern == null ? DateTime.TryParse(text, out parsed) : DateTime.TryParseExact(text, pattern, null, System.Globalization.DateTimeStyles.None, out parsed)) ? parsed : (DateTime?)null;
        }

        /// <summary>The chosen object's id, none while 0.</summary>
        private int? ChosenObjectId { get { return ReferencedObjectId == 0 ? (int?)null : ReferencedObjectId; } }
    }
}
