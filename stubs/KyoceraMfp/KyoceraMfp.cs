// Stand-in for a Kyocera MFP's web server (the device, which can't be had): a plain HTTP server on
// this machine for the admin site's Kyocera screen. POST /clientservices with a form field url points
// the device's embedded terminal at that client services URL (kept in ClientServicesUrl); POST /logging
// with level, host and port sets its logging (kept in Logging as "level host:port"); a post without a
// URL or a level is refused (400), anything else is not found (404).
using System;
using System.IO;
using System.Net;
using HttpStandIns;
using System.Linq;

namespace KyoceraMfpStandIn
{
    public class KyoceraMfp : HttpStandIn
    {
        /// <summary>
        /// The client services URL the device was last pointed at; null until then.
        /// </summary>
        public string ClientServicesUrl { get; private set; }

        /// <summary>
        /// The logging the device was last set to ("level host:port"); null until then.
        /// </summary>
        public string Logging { get; private set; }

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18547/).
        /// </summary>
        public KyoceraMfp(string prefix) : base(prefix)
        {
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            if (request.HttpMethod != "POST" || (path != "/clientservices" && path != "/logging"))
            {
                response.StatusCode = 404;
                return;
            }
            string body;
            using (var reader = new StreamReader(request.InputStream)) body = reader.ReadToEnd();
            var form = Form(body);
            string value, host, port;
            form.TryGetValue(path == "/logging" ? "level" : "url", out value);
            if (string.IsNullOrWhiteSpace(value))
            {
                response.StatusCode = 400;
                return;
            }
            if (path == "/logging")
            {
                form.TryGetValue("host", out host);
                form.TryGetValue("port", out port);
                Logging = value + " " + host + ":" + port;
            }
            else
                ClientServicesUrl = value;
            response.StatusCode = 200;
        }
    }
}
