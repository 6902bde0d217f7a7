/*
 * Reads a Lexmark device's identity at its address, creates a guest account on the device, and
 * reads, makes and removes registrations in the Lexmark cloud by PIN. Device calls go through
 * GetIdentityInfo and DeviceService. Every cloud call goes through CloudAsync, which turns a
 * missing cloud setting or an unreachable cloud into ServiceUnavailable, so callers judge the
 * outcome only by comparing the status code.
 */
namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    using LexmarkRegistration;
    using NLog;
    using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
    using Newtonsoft.Json;
    using System;
    using System.Configuration;
    using System.Net.Http;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// The Lexmark device as read at its address, and the Lexmark cloud (app setting LexmarkCloudUrl)
    /// where a device is registered by the PIN the cloud gave it.
    /// </summary>
    public partial class LexmarkService
    {
        /// <summary>
        /// The device's registration as the device itself tells it (its serial number; the device
        /// tells no asset tag or nickname).
        /// </summary>
        public async Task<LexmarkInfoResult> GetDeviceRegistrationAutomaticAsync(string mfpIpOrHost, string mfpUserId, string mfpPassword)
        {
            // RegistrationInfo is filled only on success; a failed read comes back with
            // RegistrationInfo left unset.
            var info = await GetDeviceInfoAutomaticAsync(mfpIpOrHost, mfpUserId, mfpPassword).ConfigureAwait(false);
            if (info.ResultCode == LexmarkInfoResultCode.Success)
                info.RegistrationInfo = new LexmarkRegInfo { MFPIPOrHost = mfpIpOrHost, AdminUsername = mfpUserId, AdminPassword = mfpPassword, SerialNumber = info.SerialNumber };
            return info;
        }

        public async Task<LexmarkInfoResult> GetDeviceInfoAutomaticAsync(string mfpIpOrHost, string mfpUserId, string mfpPassword)
        {
            var info = await GetIdentityInfo(new LexmarkRegInfo { MFPIPOrHost = mfpIpOrHost, AdminUsername = mfpUserId, AdminPassword = mfpPassword }).ConfigureAwait(false);
            // Success needs both the call's Success flag and an identity, so a successful call
            // that brings no identity still counts as Failed.
            info.ResultCode = info.Success && info.Identity != null ? LexmarkInfoResultCode.Success : LexmarkInfoResultCode.Failed;
            // Null propagation leaves serial number and model null on failure, while MfpHostName
            // is always set to the address that was passed in.
            info.SerialNumber = info.Identity?.SerialNumber;
            info.ModelName = info.Identity?.ModelName;
            info.MfpHostName = mfpIpOrHost;
            return info;
        }

        public async Task<Tuple<string, string>> CreateEmbeddedMfpGuestUser(string mfpIpOrHost, string mfpUserId, string mfpPassword)
        {
            var deviceService = new DeviceService(new TimeLogger("Guest account on device " + mfpIpOrHost, LogManager.GetLogger("EmbeddedCommunicationLogger")));
            // The device is reached over plain http at the root of the given host.
            var result = await deviceService.CreateGuestAccountAsync(new Uri("http://" + mfpIpOrHost + "/"), mfpUserId, mfpPassword).ConfigureAwait(false);
            // Null stands for both an error and an answer without data, so the caller cannot tell
            // them apart.
            if (result.InvokeResult.IsError || result.Data == null)
                return null;
            // A missing key leaves its tuple item null, because TryGetValue sets the out value to
            // its default.
            result.Data.TryGetValue("UserId", out string userId);
            result.Data.TryGetValue("Password", out string password);
            return Tuple.Create(userId, password);
        }

        public async Task<LexmarkInfoResult> GetDeviceRegistrationByPinAsync(string serialNumber, string pin)
        {
            // A null serial or PIN is sent as an empty value, and escaping keeps a "/" or "&" in
            // either from changing the path or the query.
            var answer = await CloudAsync(HttpMethod.Get, "devices/" + Uri.EscapeDataString(serialNumber ?? "") + "/registration?pin=" + Uri.EscapeDataString(pin ?? ""), null).ConfigureAwait(false);
            // Only 404 becomes NotFound; every other status that is not OK, including the
            // ServiceUnavailable from CloudAsync, becomes Failed.
            if (answer.Item1 != System.Net.HttpStatusCode.OK)
                return new LexmarkInfoResult { ResultCode = answer.Item1 == System.Net.HttpStatusCode.NotFound ? LexmarkInfoResultCode.NotFound : LexmarkInfoResultCode.Failed };
            var regInfo = JsonConvert.DeserializeObject<LexmarkRegInfo>(answer.Item2);
            // The serial number comes from the cloud's body, not from the argument that was
            // passed.
            return new LexmarkInfoResult { ResultCode = LexmarkInfoResultCode.Success, RegistrationInfo = regInfo, SerialNumber = regInfo.SerialNumber };
        }

        public async Task<LexmarkRegResult> RegisterWithPinAsync(string pin, string clientName, string clientNumber, string location, string administrator, string email, string telephone1, string telephone2, bool techSupportLocalOnly)
        {
            // The anonymous object is serialized with its property names exactly as written here,
            // for example "clientName" and "techSupportLocalOnly".
            var answer = await CloudAsync(HttpMethod.Post, "registrations", new { pin, clientName, clientNumber, location, administrator, email, telephone1, telephone2, techSupportLocalOnly }).ConfigureAwait(false);
            // Only 200 counts as success, so a 201 or 204 answer is reported as Failed.
            return new LexmarkRegResult { ResultCode = answer.Item1 == System.Net.HttpStatusCode.OK ? LexmarkRegResultCode.Success : LexmarkRegResultCode.Failed };
        }

        public async Task<LexmarkRegResult> UnregisterWithPinAsync(string pin)
        {
            var answer = await CloudAsync(HttpMethod.Delete, "registrations/" + Uri.EscapeDataString(pin ?? ""), null).ConfigureAwait(false);
            return new LexmarkRegResult { ResultCode = answer.Item1 == System.Net.HttpStatusCode.OK ? LexmarkRegResultCode.Success : LexmarkRegResultCode.Failed };
        }

        /// <summary>
        /// A call to the Lexmark cloud: its status and text (no cloud set or not reached: ServiceUnavailable).
        /// </summary>
        private static async Task<Tuple<System.Net.HttpStatusCode, string>> CloudAsync(HttpMethod method, string path, object body)
        {
            // A missing or empty setting returns ServiceUnavailable at once, without any network
            // call.
            var cloudUrl = ConfigurationManager.AppSettings["LexmarkCloudUrl"];
            if (string.IsNullOrEmpty(cloudUrl))
                return Tuple.Create(System.Net.HttpStatusCode.ServiceUnavailable, "No Lexmark cloud is set (LexmarkCloudUrl).");
            try
            {
                using (var client = new HttpClient { BaseAddress = new Uri(cloudUrl.TrimEnd('/') + "/"), Timeout = TimeSpan.FromSeconds(30) })
                using (var request = new HttpRequestMessage(method, path))
                {
                    // GET and DELETE pass a null body, so they send no content.
                    if (body != null)
                        request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                    // Error statuses do not throw here; they come back with their text for the
                    // caller to judge.
                    var response = await client.SendAsync(request).ConfigureAwait(false);
                    return Tuple.Create(response.StatusCode, await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                _log.Warn(ex, "The Lexmark cloud {0} was not reached", cloudUrl);
                // The exception's message takes the place of the response body.
                return Tuple.Create(System.Net.HttpStatusCode.ServiceUnavailable, ex.Message);
            }
        }
    }
}
