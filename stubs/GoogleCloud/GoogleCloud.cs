// Stand-in for Google's OAuth token service and Google Cloud Print (ended 2020, can't be had): a plain
// HTTP server on this machine for the admin site's Google API service (GoogleApiWrapper). o/oauth2/token
// exchanges an authorization code it was given for the OAuth client it knows (access and refresh
// token), or a refresh token for a new access token. The cloudprint/ commands need a Bearer access
// token it handed out: userinfo tells the token's account; register keeps a printer of a proxy (name,
// capabilities) and answers it, list, update and delete work on the proxy's printers; fetch answers a
// printer's queued jobs (AddJob), ticket a job's ticket, deletejob removes a job. Answers are JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using HttpStandIns;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GoogleCloudStandIn
{
    public class GoogleCloud : HttpStandIn
    {
        private class Printer
        {
            public string Id, Proxy, Name, Account;
            public JObject Capabilities;
        }

        private class Job
        {
            public string Id, PrinterId, Title;
            public int Pages, Copies;
            public bool Color, Duplex;
        }

        private readonly string _clientId, _clientSecret;
        private readonly Dictionary<string, string> _codes = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _accessTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _refreshTokens = new Dictionary<string, string>();
        private readonly List<Printer> _printers = new List<Printer>();
        private readonly List<Job> _jobs = new List<Job>();

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18566/) for the OAuth client of this id and secret.
        /// </summary>
        public GoogleCloud(string prefix, string clientId, string clientSecret) : base(prefix)
        {
            _clientId = clientId;
            _clientSecret = clientSecret;
        }

        /// <summary>
        /// An authorization code Google's consent page would give the account (used once).
        /// </summary>
        public void AddAuthorizationCode(string code, string account)
        {
            lock (Gate) _codes[code] = account;
        }

        /// <summary>
        /// The names of the printers registered, with their printer ids.
        /// </summary>
        public Dictionary<string, string> Printers
        {
            get { lock (Gate) return _printers.ToDictionary(p => p.Id, p => p.Name); }
        }

        /// <summary>
        /// A job queued for a registered printer; its id.
        /// </summary>
        public string AddJob(string printerId, string title, int pages, int copies, bool color, bool duplex)
        {
            lock (Gate)
            {
                var job = new Job { Id = Guid.NewGuid().ToString("N"), PrinterId = printerId, Title = title, Pages = pages, Copies = copies, Color = color, Duplex = duplex };
                _jobs.Add(job);
                return job.Id;
            }
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
            var form = request.HttpMethod == "POST" ? Form(new StreamReader(request.InputStream).ReadToEnd()) : new Dictionary<string, string>();
            foreach (var key in request.QueryString.AllKeys.Where(k => k != null))
                form[key] = request.QueryString[key];
            response.ContentType = "application/json";
            response.StatusCode = 200;

            if (path == "o/oauth2/token")
            {
                Write(response, Token(form, response));
                return;
            }

            var bearer = (request.Headers["Authorization"] ?? "").Replace("Bearer ", "");
            string account;
            if (!path.StartsWith("cloudprint/") || !_accessTokens.TryGetValue(bearer, out account))
            {
                response.StatusCode = 403;
                Write(response, Reply(false, "User credentials required"));
                return;
            }
            var printer = form.ContainsKey("printerid") ? _printers.FirstOrDefault(p => p.Id == form["printerid"] && p.Account == account) : null;
            var job = form.ContainsKey("jobid") ? _jobs.FirstOrDefault(j => j.Id == form["jobid"] && _printers.Any(p => p.Id == j.PrinterId && p.Account == account)) : null;
            switch (path.Substring("cloudprint/".Length))
            {
                case "userinfo":
                    Write(response, JsonConvert.SerializeObject(new { success = true, email = account }));
                    return;
                case "register":
                    var added = new Printer { Id = Guid.NewGuid().ToString("N"), Proxy = form["proxy"], Name = form["name"], Account = account, Capabilities = Capabilities(form) };
                    _printers.Add(added);
                    var shown = Shown(added);
                    Write(response, JsonConvert.SerializeObject(new { success = true, printers = new[] { shown }, printer = new { printer = shown } }));
                    return;
                case "list":
                    var proxy = form.ContainsKey("proxy") ? form["proxy"] : null;
                    Write(response, JsonConvert.SerializeObject(new { success = true, printers = _printers.Where(p => p.Account == account && p.Proxy == proxy).Select(Shown) }));
                    return;
                case "update":
                    if (printer == null) break;
                    if (form.ContainsKey("name")) printer.Name = form["name"];
                    if (form.ContainsKey("capabilities")) printer.Capabilities = Capabilities(form);
                    Write(response, Reply(true, "Printer updated."));
                    return;
                case "delete":
                    if (printer == null) break;
                    _printers.Remove(printer);
                    _jobs.RemoveAll(j => j.PrinterId == printer.Id);
                    Write(response, Reply(true, "Printer deleted."));
                    return;
                case "fetch":
                    if (printer == null) break;
                    Write(response, JsonConvert.SerializeObject(new
                    {
                        success = true,
                        jobs = _jobs.Where(j => j.PrinterId == printer.Id).Select(j => new { id = j.Id, ownerId = account, title = j.Title, status = "QUEUED", pageCount = j.Pages, numberOfCopies = j.Copies, tags = "", message = "" })
                    }));
                    return;
                case "ticket":
                    if (job == null) break;
                    Write(response, JsonConvert.SerializeObject(new
                    {
                        success = true,
                        cjt = new { print = new { color = new { type = job.Color ? "STANDARD_COLOR" : "STANDARD_MONOCHROME" }, duplex = new { type = job.Duplex ? "LONG_EDGE" : "NO_DUPLEX" } } }
                    }));
                    return;
                case "deletejob":
                    if (job == null) break;
                    _jobs.Remove(job);
                    Write(response, Reply(true, "Job deleted."));
                    return;
            }
            response.StatusCode = 400;
            Write(response, Reply(false, "No such printer or job."));
        }

        private string Token(Dictionary<string, string> form, HttpListenerResponse response)
        {
            string account = null, grant;
            form.TryGetValue("grant_type", out grant);
            bool client = form.ContainsKey("client_id") && form["client_id"] == _clientId && form.ContainsKey("client_secret") && form["client_secret"] == _clientSecret;
            if (client && grant == "authorization_code" && form.ContainsKey("code") && _codes.TryGetValue(form["code"], out account))
                _codes.Remove(form["code"]);
            else if (!(client && grant == "refresh_token" && form.ContainsKey("refresh_token") && _refreshTokens.TryGetValue(form["refresh_token"], out account)))
            {
                response.StatusCode = 400;
                return JsonConvert.SerializeObject(new { error = "invalid_grant" });
            }
            var access = Guid.NewGuid().ToString("N");
            _accessTokens[access] = account;
            string refresh = grant == "refresh_token" ? form["refresh_token"] : Guid.NewGuid().ToString("N");
            _refreshTokens[refresh] = account;
            return JsonConvert.SerializeObject(new { access_token = access, refresh_token = grant == "refresh_token" ? null : refresh, expires_in = "3600", token_type = "Bearer" });
        }

        /// <summary>
        /// The printer section of the posted device description, each capability section there (empty when not given).
        /// </summary>
        private static JObject Capabilities(Dictionary<string, string> form)
        {
            var posted = form.ContainsKey("capabilities") ? JObject.Parse(form["capabilities"])["printer"] as JObject : null;
            var capabilities = posted ?? new JObject();
            foreach (var section in new[] { "color", "duplex", "media_size", "unknown" })
                if (capabilities[section] == null) capabilities[section] = new JObject();
            return capabilities;
        }

        private static object Shown(Printer p)
        {
            return new { id = p.Id, proxy = p.Proxy, name = p.Name, displayName = p.Name, defaultDisplayName = p.Name, connectionStatus = "ONLINE", capabilities = p.Capabilities };
        }

        private static string Reply(bool success, string message)
        {
            return JsonConvert.SerializeObject(new { success, message });
        }
    }
}
