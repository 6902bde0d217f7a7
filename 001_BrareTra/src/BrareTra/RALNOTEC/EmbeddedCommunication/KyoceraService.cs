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
    /// status is the result.
    /// </summary>
    public class KyoceraService : IKyoceraService
    {
        public async Task<APIResult> ConfigureAsync(string ipOrHostName, string servicesUrl)
        {
            var result = new APIResult();
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                {
                    var response = await client.PostAsync("http://" + ipOrHostName + "/clientservices",
                        new FormUrlEncodedContent(new Dictionary<string, string> { { "url", servicesUrl } })).ConfigureAwait(false);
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
