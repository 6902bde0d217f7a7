// Stand-in for the Lexmark cloud (the maker's service, which can't be had): a plain HTTP server on this
// machine for the admin site's Lexmark screen (app setting LexmarkCloudUrl). The cloud knows devices by
// serial number, each with the PIN it shows on the device's panel, its asset tag and nickname.
// GET /devices/{serial}/registration?pin= answers the device's registration (JSON: SerialNumber,
// AssetTag, DeviceNickname; another PIN or device: 404); POST /registrations ({pin, clientName, …})
// registers the device of that PIN with the customer's details (unknown PIN: 404); DELETE
// /registrations/{pin} removes it (none: 404).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using HttpStandIns;

namespace LexmarkCloudStandIn
{
    public class LexmarkCloud : HttpStandIn
    {
        private readonly Dictionary<string, (string SerialNumber, string AssetTag, string Nickname)> _devices = new Dictionary<string, (string, string, string)>();

        /// <summary>
        /// The registered devices: PIN to the client name registered with it.
        /// </summary>
        public Dictionary<string, string> Registrations { get; } = new Dictionary<string, string>();

        public LexmarkCloud(string prefix) : base(prefix)
        {
        }

        /// <summary>
        /// A device the cloud knows, with the PIN it shows.
        /// </summary>
        public void AddDevice(string serialNumber, string pin, string assetTag = null, string nickname = null)
        {
            lock (Gate) _devices[pin] = (serialNumber, assetTag, nickname);
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string body = new StreamReader(request.InputStream).ReadToEnd();
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/').Select(WebUtility.UrlDecode).ToArray();
            if (request.HttpMethod == "GET" && path.Length == 3 && path[0] == "devices" && path[2] == "registration")
            {
                if (!_devices.TryGetValue(request.QueryString["pin"] ?? "", out var device) || device.SerialNumber != path[1])
                {
                    response.StatusCode = 404;
                    return;
                }
                Write(response, Newtonsoft.Json.JsonConvert.SerializeObject(new { device.SerialNumber, device.AssetTag, DeviceNickname = device.Nickname }));
            }
            else if (request.HttpMethod == "POST" && path.Length == 1 && path[0] == "registrations")
            {
                var posted = Newtonsoft.Json.Linq.JObject.Parse(body);
                string pin = (string)posted["pin"] ?? "";
                if (!_devices.ContainsKey(pin))
                {
                    response.StatusCode = 404;
                    return;
                }
                Registrations[pin] = (string)posted["clientName"];
            }
            else if (request.HttpMethod == "DELETE" && path.Length == 2 && path[0] == "registrations")
            {
                if (!Registrations.Remove(path[1]))
                    response.StatusCode = 404;
            }
            else
            {
                response.StatusCode = 404;
            }
        }
    }
}
