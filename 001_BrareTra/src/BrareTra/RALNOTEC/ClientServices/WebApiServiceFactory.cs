namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Every method builds a new client for the given uri on each call; nothing is cached or shared
    /// between calls.
    /// </summary>
    public class WebApiServiceFactory : IWebApiServiceFactory
    {
        #region IWebApiServiceFactory Members

        /// <summary>
        /// The uri is passed to the client unchanged, so it is not checked or normalised here.
        /// </summary>
        public IReleaseWebApiService CreateReleaseService(string uri)
        {
            return new ReleaseWebApiService(uri);
        }

        /// <summary>
        /// The release client of the API server at the given address.
        /// </summary>
        public IReleaseWebApiService GetReleaseServiceInterface(System.Uri uri)
        {
            return CreateReleaseService(uri.AbsoluteUri);
        }

        /// <summary>
        /// The release client of the queue's server (none to call when the queue or its server's
        /// services address is missing).
        /// </summary>
        public IReleaseWebApiService GetReleaseWebService(int queueId, bool handleExceptions = false)
        {
            return new ReleaseWebApiService(new DataLayer.QueueService().GetQueueServerForQueue(queueId)?.ServicesUrl, queueId, handleExceptions);
        }

        public ISecureWebApiService CreateSecureService(string uri)
        {
            return new SecureWebApiService(uri);
        }

        public IServerWebApiService CreateServerService(string uri)
        {
            return new ServerWebApiService(uri);
        }

        public ISpoolPrinterWebApiService CreateSpoolPrinterService(string uri)
        {
            return new SpoolPrinterWebApiService(uri);
        }

        public ISpoolPrinterWebApiService CreateWebApiService(Models.ApiServer server, Models.MilliSeconds timeout)
        {
            return new SpoolPrinterWebApiService(server.ServicesUrl) { Timeout = timeout.Value > 0 ? System.TimeSpan.FromMilliseconds(timeout.Value) : (System.TimeSpan?)null };
        }



        public IRulesWebApiService CreateRulesService(string uri)
        {
            return new RulesWebApiService(uri);
        }

        /// <summary>
        /// The rules client of the API server whose address is the application setting "ApiUrl".
        /// </summary>
        public IRulesWebApiService RuleClient()
        {
            return CreateRulesService(System.Configuration.ConfigurationManager.AppSettings["ApiUrl"]);
        }

        #endregion
    }
}
