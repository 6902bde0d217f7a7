// Stand-in for a Lexmark MFP's web glue services (the device, which can't be had): a plain HTTP server
// on this machine for the admin site's Lexmark screen. GET /webglue/session?password= opens a session
// for the device's administrator password (answers its id; wrong password: 401); every other call
// carries it as the cookie sessionid= (none or another: 401). GET /webglue/serialnumber answers the
// serial number; POST /webglue/apps installs the application file posted (multipart); PUT
// /webglue/esfsettings takes the settings file posted (multipart); DELETE /webglue/apps?name= removes
// the application (not installed: 404 with the device's JSON error list).
using System;
using System.IO;
using System.Linq;
using System.Net;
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
            else
            {
                response.StatusCode = 404;
            }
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
