namespace BrareTra.RALNOTEC.Server.Core.Services
{
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Secure;
    using BrareTra.RALNOTEC.Server.Core.Models;

    /// <summary>
    /// The release service's spool monitor as the API sees it: what it holds (the release queues and
    /// the held jobs not yet released), and a refresh that makes it reload its queues.
    /// </summary>
    public class SpoolMonitoringService
    {
        private readonly IQueueService _queueService;
        private readonly ISecureService _secureService;
        private readonly INotifySecureService _notify;

        public SpoolMonitoringService(IQueueService queueService, ISecureService secureService, INotifySecureService notify)
        {
            _queueService = queueService;
            _secureService = secureService;
            _notify = notify;
        }

        public SpoolStats Get()
        {
            int held;
            _secureService.SearchForSecureJobs(new SecureJobSearchCriteria { UseDateRange = false }, new PagingInfo(), 0, out held);
            return new SpoolStats { NumQueues = _queueService.GetQueues().Count, NumUnreleasedSecureJobs = held };
        }

        public void Refresh()
        {
            _notify.RefreshSpoolMonitor();
        }
    }
}
