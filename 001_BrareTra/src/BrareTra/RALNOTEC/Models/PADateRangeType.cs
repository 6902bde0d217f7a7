namespace BrareTra.RALNOTEC.Models
{
    public enum PADateRangeType
    {
        All = 0,
        Today,
        Yesterday,
        ThisWeek,
        LastWeek,
        Last30,
        ThisMonth,
        LastMonth,
        ThisQuarter,
        LastQuarter,
        ThisYear,
        LastYear,
        Custom,
        // the name the report date range parameter (ParameterDateRange) checks
        custom = Custom
    }
}
