// Stand-in for the Torvibex hub (the maker's cloud printer hub, which can't be had): a plain HTTP
// server on this machine for the admin site's Torvibex integration screen. It knows the activation
// keys it is given; api/register?activationKey=&siteId= registers the site for a known key and
// answers a new client key (the TorvibexKey the site stores), api/unregister?key= drops a
// registered site's key. Anything else is refused.
using System;
using System.Collections.Generic;
using System.Net;
using HttpStandIns;

namespace TorvibexHubStandIn
{
    public class TorvibexHub : HttpStandIn
    {
        private readonly HashSet<string> _activationKeys = new HashSet<string>();

        /// <summary>
        /// The registered sites' ids, by the client key handed out.
        /// </summary>
        public Dictionary<string, string> Sites { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18545/).
        /// </summary>
        public TorvibexHub(string prefix) : base(prefix)
        {
        }

        /// <summary>
        /// An activation key a site may register with.
        /// </summary>
        public void AddActivationKey(string activationKey)
        {
            lock (Gate) _activationKeys.Add(activationKey);
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            response.StatusCode = 200;
            switch (request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant())
            {
                case "/api/register":
                    var activationKey = request.QueryString["activationKey"];
                    var siteId = request.QueryString["siteId"];
                    if (activationKey == null || !_activationKeys.Contains(activationKey) || string.IsNullOrEmpty(siteId))
                    {
                        response.StatusCode = 403;
                        return;
                    }
                    var clientKey = Guid.NewGuid().ToString("N");
                    Sites[clientKey] = siteId;
                    Write(response, clientKey);
                    return;
                case "/api/unregister":
                    if (!Sites.Remove(request.QueryString["key"] ?? string.Empty))
                        response.StatusCode = 404;
                    return;
                default:
                    response.StatusCode = 404;
                    return;
            }
        }
    }
}
