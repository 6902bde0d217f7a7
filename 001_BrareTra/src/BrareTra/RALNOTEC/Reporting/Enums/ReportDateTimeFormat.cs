namespace BrareTra.RALNOTEC.Reporting.Enums
{
    /// <summary>
    /// How a report query's dates are shown: as stored (UTC) or in the viewer's local time.
    /// </summary>
    public enum ReportDateTimeFormat
    {
        UTC,
        LOCAL_TIME
    }
}
