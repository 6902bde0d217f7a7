// Stand-in for a Kyocera MFP's web server (the device, which can't be had): a plain HTTP server on
// this machine for the admin site's Kyocera screen. POST /clientservices with a form field url points
// the device's embedded terminal at that client services URL (kept in ClientServicesUrl); a post
// without a URL is refused (400), anything else is not found (404).
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Linq;

namespace KyoceraMfpStandIn
{
    public class KyoceraMfp : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;

        /// <summary>
        /// The client services URL the device was last pointed at; null until then.
        /// </summary>
        public string ClientServicesUrl { get; private set; }

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18547/).
        /// </summary>
        public KyoceraMfp(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                lock (_listener) Answer(context.Request, context.Response);
                context.Response.Close();
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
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

        /// <summary>
        /// The fields of a posted form (name=value pairs; System.Web's parser would set up the web
        /// configuration in the process that serves the stand-in).
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> Form(string body)
        {
            return body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(pair => pair.Split(new[] { '=' }, 2))
                .ToDictionary(pair => Uri.UnescapeDataString(pair[0].Replace('+', ' ')), pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : "");
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
