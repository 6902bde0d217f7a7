namespace BrareTra.RALNOTEC.Models
{
    public enum PATransactionFrom
    {
        Unknown = 0,
        Windows,
        CopyJob,
        Macintosh,
        IPLOT,
        PlotSubmit,
        iOS,
        CloudPrint,
        Spooler,
        // no source (a new job)
        None = Unknown
    }
}
