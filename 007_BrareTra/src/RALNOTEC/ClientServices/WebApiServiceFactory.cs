/*
 * Implements IWebApiServiceFactory with one Create method per web API service kind, each taking a
 * uri. In the code shown, every method ignores its uri and returns null, so callers get no service
 * instance and must be ready for null.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    public class WebApiServiceFactory : IWebApiServiceFactory
    {
        public IReleaseWebApiService CreateReleaseService(string uri)
        {
            return null;
        }

        public ISecureWebApiService CreateSecureService(string uri)
        {
            return null;
        }
        public IServerWebApiService CreateServerService(string uri)
        {
            return null;
        }
        public ISpoolPrinterWebApiService CreateSpoolPrinterService(string uri)
        {
            return null;
        }
        public ICopierWebApiService CreateCopierService(string uri)
        {
            return null;
        }

        public IRulesWebApiService CreateRulesService(string uri)
        {
            return null;
        }
    }
}
