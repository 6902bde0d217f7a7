namespace BrareTra.RALNOTEC.Reporting.Enums
{
    /// <summary>
    /// How CannedReportService.UpdateReportOrder moves a report within its container.
    /// </summary>
    public enum ReportSortingChangeType
    {
        MoveFirst,
        MoveUp,
        MoveDown,
        MoveLast
    }
}
