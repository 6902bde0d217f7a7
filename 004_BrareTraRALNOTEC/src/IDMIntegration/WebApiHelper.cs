using System;
using System.Configuration;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    /// <summary>
    /// Finds the IDM web API: its address is the IDMServerUrl application setting.
    /// </summary>
    internal static class WebApiHelper
    {
        public static IIDMIntegrationWebApiService ResolveIDMWebApiService()
        {
            var url = ConfigurationManager.AppSettings["IDMServerUrl"];
            if (string.IsNullOrWhiteSpace(url))
                throw new WebApiInstanceNotFoundException("No IDM web API address (application setting IDMServerUrl).");
            return new IDMIntegrationWebApiService(url);
        }
    }

    /// <summary>
    /// No address is set for a web API the program calls.
    /// </summary>
    public class WebApiInstanceNotFoundException : Exception
    {
        public WebApiInstanceNotFoundException(string message) : base(message) { }
    }
}
