namespace BrareTra.RALNOTEC.Server.Core.Services
{
    using System.Linq;
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.Secure;
    using BrareTra.RALNOTEC.Server.Core.Models;

    /// <summary>
    /// The release service's printer (remote print) monitor as the API sees it: the queues it finds
    /// offline, and a refresh that makes it reload.
    /// </summary>
    public class PrintersMonitoringService
    {
        private readonly IQueueService _queueService;
        private readonly INotifySecureService _notify;

        public PrintersMonitoringService(IQueueService queueService, INotifySecureService notify)
        {
            _queueService = queueService;
            _notify = notify;
        }

        public PrintmaxCorePrinterMonitoringStats GetPrinterMonitoringStats()
        {
            return new PrintmaxCorePrinterMonitoringStats { NumOfflineQueues = _queueService.GetQueues().Count(q => q.Offline) };
        }

        public void Refresh()
        {
            _notify.RefreshRemotePrintMonitor();
        }
    }
}
