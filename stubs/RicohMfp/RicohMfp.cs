// Stand-in for a Ricoh MFP's DSDK servlets (the device, which can't be had): a plain HTTP server on this
// machine for the admin site's Ricoh screen. GET /dsdk/appinfo?devinfo answers the device information
// document (kind, model, serial number); POST /dsdk/appinfo with a multipart jarFile installs that
// application file; POST /dsdk/appinfo?setuapppriority (appId) makes an installed application the one
// shown first; POST /dsdk/appstart (APP_UID) starts it; POST /dsdk/appinfo?appli_delete (appId) removes
// it. An application that isn't installed is not found (404).
using System;
using System.IO;
using System.Net;
using System.Text;
using HttpStandIns;

namespace RicohMfpStandIn
{
    public class RicohMfp : HttpStandIn
    {
        private readonly string _serialNumber;
        private readonly string _model;

        /// <summary>
        /// The application file installed (null: none), its id once it is given priority or
        /// started, and whether it runs.
        /// </summary>
        public string InstalledFile { get; private set; }
        public string ApplicationId { get; private set; }
        public bool Started { get; private set; }

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18565/) as the device of that model and serial number.
        /// </summary>
        public RicohMfp(string prefix, string model, string serialNumber) : base(prefix)
        {
            _model = model;
            _serialNumber = serialNumber;
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant(), command = request.Url.Query.TrimStart('?');
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            if (path == "/dsdk/appinfo" && request.HttpMethod == "GET" && command == "devinfo")
            {
                Write(response, "<device><device-attributes><device-kind>MFP</device-kind><model>" + _model + "</model><serial-number>" + _serialNumber + "</serial-number></device-attributes></device>");
                return;
            }
            if (path == "/dsdk/appinfo" && request.HttpMethod == "POST" && command == "")
            {
                int name = body.IndexOf("filename=", StringComparison.Ordinal);
                InstalledFile = name < 0 ? null : body.Substring(name + 9).Split(';', '\r')[0].Trim('"');
                ApplicationId = null;
                Started = false;
                response.StatusCode = InstalledFile == null ? 400 : 200;
                return;
            }
            var form = Form(body);
            string appId;
            if (!form.TryGetValue(path == "/dsdk/appstart" ? "APP_UID" : "appId", out appId) || InstalledFile == null || (ApplicationId != null && appId != ApplicationId))
            {
                response.StatusCode = 404;
                return;
            }
            if (path == "/dsdk/appinfo" && command == "setuapppriority")
                ApplicationId = appId;
            else if (path == "/dsdk/appstart")
                Started = (ApplicationId = appId) != null;
            else if (path == "/dsdk/appinfo" && command == "appli_delete")
                InstalledFile = ApplicationId = null;
            else
                response.StatusCode = 404;
        }
    }
}
