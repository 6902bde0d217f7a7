// Stand-in for a Kyocera MFP's web server (the device, which can't be had): a plain HTTP server on
// this machine for the admin site's Kyocera screen. POST /clientservices with a form field url points
// the device's embedded terminal at that client services URL (kept in ClientServicesUrl); a post
// without a URL is refused (400), anything else is not found (404).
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
        /// Serves at the prefix (e.g. http://127.0.0.1:18547/).
        /// </summary>
        public KyoceraMfp(string prefix) : base(prefix)
        {
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant() != "/clientservices")
            {
                response.StatusCode = 404;
                return;
            }
            string body;
            using (var reader = new StreamReader(request.InputStream)) body = reader.ReadToEnd();
            string url;
            Form(body).TryGetValue("url", out url);
            if (string.IsNullOrWhiteSpace(url))
            {
                response.StatusCode = 400;
                return;
            }
            ClientServicesUrl = url;
            response.StatusCode = 200;
        }
    }
}
