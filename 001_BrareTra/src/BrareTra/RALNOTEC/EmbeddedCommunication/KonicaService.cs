using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// The Konica Minolta client of the admin site's KM screen, written from its caller: it reaches a
    /// KM device through the Konica (IUM) server that manages it. The server's own interface is in no
    /// part: each call posts the device's address and administrator password as a form (ip=,
    /// adminPassword=) to http://{iumKMServer}/{serialnumber|register|unregister} (stubs/KonicaServer
    /// stands in for the server and its devices); the server's HTTP status is the result, the
    /// serial number its answer's text, a registration's outcome "Success:{app number}" or "AuthPresent".
    /// </summary>
    public class KonicaService : IKonicaService
    {
        public async Task<APIResult<string>> GetSerialNumberAsync(string iumKMServer, MFPAuthInfo authInfo)
        {
            var result = new APIResult<string>();
            result.Data = await PostAsync(iumKMServer, "serialnumber", authInfo, null, result).ConfigureAwait(false);
            return result;
        }

        public async Task<APIResult<KonicaRegResult>> RegisterAsync(string iumKMServer, KonicaRegInfo regInfo)
        {
            var result = new APIResult<KonicaRegResult>();
            var answer = await PostAsync(iumKMServer, "register", regInfo, regInfo.CheckExistingAuth, result).ConfigureAwait(false);
            if (answer == null)
                return result;
            var parts = answer.Split(':');
            KonicaRegResultType type;
            int appNumber = 0;
            if (!Enum.TryParse(parts[0], out type) || (parts.Length > 1 && !int.TryParse(parts[1], out appNumber)))
            {
                result.ErrorMessage = "The Konica server gave an answer that is not a registration: " + answer;
                return result;
            }
            result.Data = new KonicaRegResult { Result = type, AppNumber = appNumber };
            return result;
        }

        public async Task<APIResult> UnregisterAsync(string iumKMServer, MFPAuthInfo authInfo)
        {
            var result = new APIResult();
            await PostAsync(iumKMServer, "unregister", authInfo, null, result).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// The answer's text; null (and the error in result) when the server refused or could not be reached.
        /// </summary>
        private static async Task<string> PostAsync(string iumKMServer, string method, MFPAuthInfo authInfo, bool? checkExistingAuth, APIResult result)
        {
            var form = new Dictionary<string, string> { { "ip", authInfo.IPAddress ?? "" }, { "adminPassword", authInfo.AdminPassword ?? "" } };
            if (checkExistingAuth.HasValue)
                form["checkExistingAuth"] = checkExistingAuth.Value ? "true" : "false";
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                {
                    var response = await client.PostAsync("http://" + iumKMServer + "/" + method, new FormUrlEncodedContent(form)).ConfigureAwait(false);
                    result.HttpStatus = response.StatusCode;
                    var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                        return text;
                    result.ErrorMessage = "The Konica server refused (" + (int)response.StatusCode + ")" + (string.IsNullOrEmpty(text) ? "" : ": " + text);
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is UriFormatException)
            {
                // the server could not be reached
                result.HttpStatus = HttpStatusCode.ServiceUnavailable;
                result.ErrorMessage = "The Konica server could not be reached: " + ex.Message;
            }
            return null;
        }
    }
}
