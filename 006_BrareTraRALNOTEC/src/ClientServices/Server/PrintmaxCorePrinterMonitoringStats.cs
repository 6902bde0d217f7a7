namespace BrareTra.RALNOTEC.Server.Core.Models
{
    /// <summary>What the printer monitor finds: the release queues that are offline.</summary>
    public class PrintmaxCorePrinterMonitoringStats
    {
        public int NumOfflineQueues { get; set; }
    }
}
