// Stand-in for the IDM cloud (the maker's device-management web service, which can't be had):
// a plain HTTP server on this machine for the IDM integration's web API client
// (IDMIntegrationWebApiService). It knows the IDM accounts it is given, registers a site for an
// account with its activation key and hands out an integration token, opens a session for a known
// token (cookie) and keeps the devices a session uploads (gzip JSON in the multipart part
// "uploadedFile").
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using HttpStandIns;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IDMCloudStandIn
{
    public class IDMCloud : HttpStandIn
    {
        private const string SessionCookie = "IDMSession";
        private readonly Dictionary<string, string> _accounts = new Dictionary<string, string>();
        private readonly Dictionary<string, JObject> _sites = new Dictionary<string, JObject>();
        private readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();

        /// <summary>
        /// The devices uploaded, by site token; the newest upload of a site replaces the one before.
        /// </summary>
        public Dictionary<string, JArray> Uploads { get; } = new Dictionary<string, JArray>();

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18541/).
        /// </summary>
        public IDMCloud(string prefix) : base(prefix)
        {
        }

        /// <summary>
        /// An IDM account that may register sites, and its password.
        /// </summary>
        public void AddAccount(string accountName, string password)
        {
            lock (Gate) _accounts[accountName] = password;
        }

        /// <summary>
        /// The integration tokens of the registered sites.
        /// </summary>
        public IEnumerable<string> Tokens
        {
            get { lock (Gate) return _sites.Keys.ToList(); }
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            var session = request.Cookies[SessionCookie];
            string token = session != null && _sessions.ContainsKey(session.Value) ? _sessions[session.Value] : null;
            response.StatusCode = 200;
            switch (path)
            {
                case "/api/idm/register":
                    var register = JObject.Parse(new StreamReader(request.InputStream).ReadToEnd());
                    var account = (string)register["AccountName"];
                    if (string.IsNullOrEmpty(account) || !_accounts.ContainsKey(account) || _accounts[account] != (string)register["Password"] || string.IsNullOrEmpty((string)register["SiteActivationKey"]))
                    {
                        response.StatusCode = 401;
                        return;
                    }
                    var site = new JObject
                    {
                        ["DealerName"] = account,
                        ["CustomerName"] = (string)register["SiteActivationKey"],
                        ["SiteName"] = (string)register["Location"],
                        ["IntegrationToken"] = Guid.NewGuid().ToString("N")
                    };
                    _sites[(string)site["IntegrationToken"]] = site;
                    WriteJson(response, site.ToString());
                    return;
                case "/api/idm/authorizeintegrationtoken":
                    var given = request.QueryString["token"];
                    if (given == null || !_sites.ContainsKey(given))
                    {
                        response.StatusCode = 401;
                        return;
                    }
                    var id = Guid.NewGuid().ToString("N");
                    _sessions[id] = given;
                    response.AppendCookie(new Cookie(SessionCookie, id, "/"));
                    return;
                case "/api/idm/info":
                    if (token == null) { response.StatusCode = 401; return; }
                    var info = (JObject)_sites[token].DeepClone();
                    info.Remove("IntegrationToken");
                    WriteJson(response, info.ToString());
                    return;
                case "/api/idm/upload":
                    if (token == null) { response.StatusCode = 401; return; }
                    var file = FilePart(request);
                    if (file == null) { response.StatusCode = 400; return; }
                    using (var reader = new StreamReader(new GZipStream(new MemoryStream(file), CompressionMode.Decompress)))
                        Uploads[token] = JArray.Parse(reader.ReadToEnd());
                    return;
                default:
                    response.StatusCode = 404;
                    return;
            }
        }

        /// <summary>
        /// The bytes of the multipart part named uploadedFile, or null.
        /// </summary>
        private static byte[] FilePart(HttpListenerRequest request)
        {
            var boundary = request.ContentType?.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("boundary="))?.Substring(9).Trim('"');
            if (boundary == null) return null;
            var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            var bytes = body.ToArray();
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
            foreach (var part in text.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                var headerEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (headerEnd < 0 || part.Substring(0, headerEnd).IndexOf("name=uploadedFile", StringComparison.Ordinal) < 0 && part.Substring(0, headerEnd).IndexOf("name=\"uploadedFile\"", StringComparison.Ordinal) < 0)
                    continue;
                var content = part.Substring(headerEnd + 4);
                if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
                return Encoding.GetEncoding("ISO-8859-1").GetBytes(content);
            }
            return null;
        }

        private static void WriteJson(HttpListenerResponse response, string text)
        {
            response.ContentType = "application/json";
            Write(response, text);
        }
    }
}
