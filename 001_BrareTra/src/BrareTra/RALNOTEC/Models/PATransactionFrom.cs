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
        // a mobile app (MobileJobsController)
        Mobile,
        // no source (a new job)
        None = Unknown
    }
}
