using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// A call to the server that manages a maker's devices (a Konica Minolta or Xerox IUM server), for
    /// KonicaService and XeroxService. The servers' own interface is in no part: each call posts the
    /// device's address and administrator password as a form (ip=, adminPassword=) to
    /// http://{server}/{serialnumber|register|unregister} (stubs/IumServer stands in for such a server and
    /// its devices); the server's HTTP status is the result, its answer's text the data (the serial
    /// number; a registration's outcome).
    /// </summary>
    internal static class DeviceServerRequest
    {
        /// <summary>
        /// The answer's text; null (and the error in result) when the server refused or could not be reached.
        /// </summary>
        internal static async Task<string> PostAsync(string server, string method, MFPAuthInfo authInfo, bool? checkExistingAuth, APIResult result)
        {
            var form = new Dictionary<string, string> { { "ip", authInfo.IPAddress ?? "" }, { "adminPassword", authInfo.AdminPassword ?? "" } };
            if (checkExistingAuth.HasValue)
                form["checkExistingAuth"] = checkExistingAuth.Value ? "true" : "false";
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                {
                    var response = await client.PostAsync("http://" + server + "/" + method, new FormUrlEncodedContent(form)).ConfigureAwait(false);
                    result.HttpStatus = response.StatusCode;
                    var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                        return text;
                    result.ErrorMessage = "The server refused (" + (int)response.StatusCode + ")" + (string.IsNullOrEmpty(text) ? "" : ": " + text);
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is UriFormatException)
            {
                // the server could not be reached
                result.HttpStatus = HttpStatusCode.ServiceUnavailable;
                result.ErrorMessage = "The server could not be reached: " + ex.Message;
            }
            return null;
        }
    }
}
