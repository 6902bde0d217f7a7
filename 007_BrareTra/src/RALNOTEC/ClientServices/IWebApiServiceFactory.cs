/*
 * Builds the release, secure, server, spool printer and rules client services, each from a single
 * URI string.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    public interface IWebApiServiceFactory
    {
        IReleaseWebApiService CreateReleaseService(string uri);
        ISecureWebApiService CreateSecureService(string uri);
        IServerWebApiService CreateServerService(string uri);
        ISpoolPrinterWebApiService CreateSpoolPrinterService(string uri);
        IRulesWebApiService CreateRulesService(string uri);
    }
}
