using System.Collections.Generic;
using BrareTra.RALNOTEC.ClientServices;

namespace BrareTra.RALNOTEC.Spooling
{
    /// <summary>
    /// A snapshot of a release queue's health and of each of its printers (the client web API's
    /// release list); the enum of the same name in ClientServices is the queue's overall colour.
    /// </summary>
    public class FenvoVoQueueHealth
    {
        private readonly IWebApiServiceFactory _webApiFactory;

        public FenvoVoQueueHealth(IWebApiServiceFactory webApiFactory)
        {
            _webApiFactory = webApiFactory;
        }

        public string QueueId { get; set; }
        public string QueueName { get; set; }
        public bool IsApp { get; set; }
        public bool SendMimePdfs { get; set; }
        public bool IncludeFaultPrinters { get; set; }
        public string HealthScore { get; set; }
        public string HealthCondition { get; set; }
        public List<string> HealthIcons { get; set; }
        public Dictionary<string, string> SubHealth { get; set; }
        public List<SpoolPrinter> Printers { get; set; }
    }
}
