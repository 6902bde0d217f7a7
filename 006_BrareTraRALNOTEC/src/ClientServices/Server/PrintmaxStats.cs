namespace BrareTra.RALNOTEC.Server.Core.Models
{
    using BrareTra.RALNOTEC.ClientServices;

    /// <summary>
    /// The server's statistics as printapi/info/stats answers them (the admin server reads them as
    /// ServerStatistics): the spool monitor's and the printer monitor's.
    /// </summary>
    public class PrintmaxStats : ServerStatistics
    {
        public int NumOfflineQueues { get; set; }

        public static PrintmaxStats Create(SpoolStats spool, PrintmaxCorePrinterMonitoringStats printers)
        {
            return new PrintmaxStats
            {
                NumQueues = spool == null ? 0 : spool.NumQueues,
                NumUnreleasedSecureJobs = spool == null ? 0 : spool.NumUnreleasedSecureJobs,
                NumOfflineQueues = printers == null ? 0 : printers.NumOfflineQueues,
            };
        }
    }
}
