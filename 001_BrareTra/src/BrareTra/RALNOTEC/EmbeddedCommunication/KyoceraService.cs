using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// The Kyocera client of the admin site's Kyocera screen, written from its caller: points a
    /// Kyocera MFP's embedded terminal at the client services URL. The device's own configuration
    /// interface is in no part: the URL is posted as a form (url=) to http://{ipOrHostName}/clientservices
    /// on the device's web server (stubs/KyoceraMfp stands in for the device), and the device's HTTP
    /// status is the result. The logging goes the same way to /logging (level=, host=, port=).
    /// </summary>
    public class KyoceraService : IKyoceraService
    {
        public Task<APIResult> ConfigureAsync(string ipOrHostName, string servicesUrl)
        {
            return PostAsync(ipOrHostName, "/clientservices", new Dictionary<string, string> { { "url", servicesUrl } });
        }

        public Task<APIResult> ChangeLoggingAsync(string ipOrHostName, Embedded.KyoceraLogLevel logLevel, string logHostOrIP, ushort logPort)
        {
            return PostAsync(ipOrHostName, "/logging", new Dictionary<string, string> { { "level", logLevel.ToString() }, { "host", logHostOrIP ?? "" }, { "port", logPort.ToString() } });
        }

        private static async Task<APIResult> PostAsync(string ipOrHostName, string path, Dictionary<string, string> form)
        {
            var result = new APIResult();
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                {
                    var response = await client.PostAsync("http://" + ipOrHostName + path, new FormUrlEncodedContent(form)).ConfigureAwait(false);
                    result.HttpStatus = response.StatusCode;
                    if (!response.IsSuccessStatusCode)
                        result.ErrorMessage = "The device refused the configuration (" + (int)response.StatusCode + ")";
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is UriFormatException)
            {
                // the device could not be reached
                result.HttpStatus = HttpStatusCode.ServiceUnavailable;
                result.ErrorMessage = "The device could not be reached: " + ex.Message;
            }
            return result;
        }
    }
}
