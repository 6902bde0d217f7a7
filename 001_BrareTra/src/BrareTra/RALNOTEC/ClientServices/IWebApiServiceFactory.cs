namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Each method returns a client bound to the given URI; callers authorize the returned service
    /// before making other calls.
    /// </summary>
    public interface IWebApiServiceFactory
    {
        /// <summary>
        /// creates a ReleaseWebApiService
        /// </summary>
        /// <param name="uri">URI to the API service</param>
        /// <returns>IReleaseWebApiService implementation</returns>
        IReleaseWebApiService CreateReleaseService(string uri);

        /// <summary>
        /// creates a ReleaseWebApiService for the API server at the given address
        /// </summary>
        /// <param name="uri">URI to the API service</param>
        /// <returns>IReleaseWebApiService implementation</returns>
        IReleaseWebApiService GetReleaseServiceInterface(System.Uri uri);

        /// <summary>
        /// creates a ReleaseWebApiService for the server of the queue (its ServicesUrl), made for that queue
        /// </summary>
        /// <param name="queueId">the queue</param>
        /// <param name="handleExceptions">a call that fails answers its result instead of throwing</param>
        /// <returns>IReleaseWebApiService implementation</returns>
        IReleaseWebApiService GetReleaseWebService(int queueId, bool handleExceptions = false);


        /// <summary>
        /// creates a SecureWebApiService
        /// </summary>
        /// <param name="uri">URI to the API service</param>
        /// <returns>ISecureWebApiService implementation</returns>
        ISecureWebApiService CreateSecureService(string uri);

        /// <summary>
        /// creates a ServerWebApiService
        /// </summary>
        /// <param name="uri">URI to the API service</param>
        /// <returns>IServerWebApiService implementation</returns>
        IServerWebApiService CreateServerService(string uri);

        /// <summary>
        /// creates a SpoolPrinterWebApiService
        /// </summary>
        /// <param name="uri">URI to the print server's services</param>
        /// <returns>ISpoolPrinterWebApiService implementation</returns>
        ISpoolPrinterWebApiService CreateSpoolPrinterService(string uri);

        /// <summary>
        /// creates the SpoolPrinterWebApiService of the server (its ServicesUrl) whose calls take at most the timeout
        /// </summary>
        ISpoolPrinterWebApiService CreateWebApiService(Models.ApiServer server, Models.MilliSeconds timeout);



        /// <summary>
        /// creates a RulesWebApiService
        /// </summary>
        /// <param name="uri">URI to the API service</param>
        /// <returns>IRulesWebApiService implementation</returns>
        IRulesWebApiService CreateRulesService(string uri);

        /// <summary>
        /// creates a RulesWebApiService for the API server named by the application setting "ApiUrl"
        /// </summary>
        /// <returns>IRulesWebApiService implementation</returns>
        IRulesWebApiService RuleClient();
    }
}
