namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The report details an ad hoc layout builder is given (AdhocReportLayoutPDFBuilder); it reads none of
    /// them, so the interface declares no member.
    /// </summary>
    public interface IReportDetailService
    {
    }
}
