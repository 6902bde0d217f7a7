// Stand-in for a Lexmark MFP's web glue services (the device, which can't be had): a plain HTTP server
// on this machine for the admin site's Lexmark screen. GET /webglue/session?password= opens a session
// for the device's administrator password (answers its id; wrong password: 401); every other call
// carries it as the cookie sessionid= (none or another: 401). GET /webglue/serialnumber answers the
// serial number; POST /webglue/apps installs the application file posted (multipart); PUT
// /webglue/esfsettings takes the settings file posted (multipart); DELETE /webglue/apps?name= removes
// the application (not installed: 404 with the device's JSON error list). Its FLS services:
// GET /webglue/fls/identity?secret= answers what the device is (JSON) with the security key of its
// registration made with that secret; POST /webglue/fls/registrations ({key, secret}) registers the key
// (answers the device id, key and a new security key); DELETE /webglue/fls/registrations?key=&model=&serial=
// removes that key's registration (none there, or another model or serial number: 404), ?except= all
// registrations but the one of that security key; PUT /webglue/fls/configuration ({secret}) configures
// the application with the secret (answers the platform level); POST /webglue/fls/accounts creates a guest
// account (answers its user id and password).
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Text;
using HttpStandIns;

namespace LexmarkMfpStandIn
{
    public class LexmarkMfp : HttpStandIn
    {
        private readonly string _serialNumber;
        private readonly string _adminPassword;
        private string _session;

        /// <summary>
        /// The name of the installed application (null: none), and the settings file last sent.
        /// </summary>
        public string InstalledApp { get; private set; }
        public string Settings { get; private set; }

        /// <summary>
        /// The keys registered on the device (key: its secret and security key), and the secret its
        /// application was configured with.
        /// </summary>
        public Dictionary<string, (string Secret, string SecurityKey)> Registrations { get; } = new Dictionary<string, (string, string)>();
        public string ConfiguredSecret { get; private set; }
        public List<string> GuestAccounts { get; } = new List<string>();
        public const string ModelName = "MX622";

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18564/) as the device with that serial number
        /// and administrator password.
        /// </summary>
        public LexmarkMfp(string prefix, string serialNumber, string adminPassword) : base(prefix)
        {
            _serialNumber = serialNumber;
            _adminPassword = adminPassword;
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            if (path == "/webglue/session" && request.HttpMethod == "GET")
            {
                if (request.QueryString["password"] != _adminPassword)
                {
                    response.StatusCode = 401;
                    return;
                }
                _session = Guid.NewGuid().ToString("N");
                Write(response, _session);
                return;
            }
            if (_session == null || request.Headers["Cookie"] != "sessionid=" + _session)
            {
                response.StatusCode = 401;
                return;
            }
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            if (path == "/webglue/serialnumber" && request.HttpMethod == "GET")
            {
                Write(response, _serialNumber);
            }
            else if (path == "/webglue/apps" && request.HttpMethod == "POST")
            {
                InstalledApp = Path.GetFileNameWithoutExtension(FilePart(request.ContentType, body, out _));
            }
            else if (path == "/webglue/esfsettings" && request.HttpMethod == "PUT")
            {
                string content;
                FilePart(request.ContentType, body, out content);
                Settings = content;
            }
            else if (path == "/webglue/apps" && request.HttpMethod == "DELETE")
            {
                if (InstalledApp == null || InstalledApp != request.QueryString["name"])
                {
                    response.StatusCode = 404;
                    Write(response, "{\"succeeded\":[{\"@type\":\"ESF_REQUEST_INSTALL_APP\",\"errors\":[{\"description\":\"The application is not installed.\"}]}]}");
                    return;
                }
                InstalledApp = null;
            }
            else if (path.StartsWith("/webglue/fls/"))
            {
                AnswerFls(path, request, response, Encoding.UTF8.GetString(body));
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        private void AnswerFls(string path, HttpListenerRequest request, HttpListenerResponse response, string body)
        {
            if (path == "/webglue/fls/identity" && request.HttpMethod == "GET")
            {
                string securityKey = Registrations.Values.Where(r => r.Secret == (request.QueryString["secret"] ?? "")).Select(r => r.SecurityKey).FirstOrDefault() ?? "";
                Write(response, $"{{\"SerialNumber\":\"{_serialNumber}\",\"ModelName\":\"{ModelName}\",\"FLSVersion\":\"5.2.1\",\"PlatformLevel\":\"Android6\",\"RequiresOlderDevice\":false,\"SecurityKey\":\"{securityKey}\"}}");
            }
            else if (path == "/webglue/fls/registrations" && request.HttpMethod == "POST")
            {
                string key = JsonValue(body, "key");
                if (string.IsNullOrEmpty(key))
                {
                    response.StatusCode = 400;
                    return;
                }
                string securityKey = Guid.NewGuid().ToString("N");
                Registrations[key] = (JsonValue(body, "secret") ?? "", securityKey);
                Write(response, $"{{\"DeviceId\":\"LXD-{_serialNumber}\",\"MappedRegistrationKey\":\"{key}\",\"ZeroTouchSecurity\":\"{securityKey}\"}}");
            }
            else if (path == "/webglue/fls/registrations" && request.HttpMethod == "DELETE" && request.QueryString["except"] != null)
            {
                foreach (var key in Registrations.Where(r => r.Value.SecurityKey != request.QueryString["except"]).Select(r => r.Key).ToList())
                    Registrations.Remove(key);
            }
            else if (path == "/webglue/fls/registrations" && request.HttpMethod == "DELETE")
            {
                if (request.QueryString["model"] != ModelName || request.QueryString["serial"] != _serialNumber || !Registrations.Remove(request.QueryString["key"] ?? ""))
                    response.StatusCode = 404;
            }
            else if (path == "/webglue/fls/accounts" && request.HttpMethod == "POST")
            {
                string userId = "guest" + (GuestAccounts.Count + 1);
                GuestAccounts.Add(userId);
                Write(response, $"{{\"UserId\":\"{userId}\",\"Password\":\"{Guid.NewGuid():N}\"}}");
            }
            else if (path == "/webglue/fls/configuration" && request.HttpMethod == "PUT")
            {
                ConfiguredSecret = JsonValue(body, "secret");
                Write(response, "\"Android6\"");
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        /// <summary>
        /// A string member of a flat JSON object (null: absent or null).
        /// </summary>
        private static string JsonValue(string json, string name)
        {
            var match = Regex.Match(json, "\"" + name + "\":\"((?:[^\"\\\\]|\\\\.)*)\"");
            return match.Success ? Regex.Unescape(match.Groups[1].Value) : null;
        }

        /// <summary>
        /// The file name and text of the first file of a multipart form.
        /// </summary>
        private static string FilePart(string contentType, byte[] body, out string content)
        {
            string boundary = "--" + contentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
            string text = Encoding.UTF8.GetString(body);
            string part = text.Split(new[] { boundary }, StringSplitOptions.None).First(p => p.Contains("filename="));
            int headersEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string headers = part.Substring(0, headersEnd);
            content = part.Substring(headersEnd + 4).TrimEnd('\r', '\n');
            string fileName = headers.Split(new[] { "filename=" }, StringSplitOptions.None)[1].Split(';', '\r')[0].Trim('"');
            return fileName;
        }
    }
}
