// Stand-in for the web server an import/export talks to (the HTTP upload destination posts or puts
// its file there, the HTTP download source fetches one), which is outside the program: a plain HTTP
// server on this machine that keeps the body of each POST or PUT under its path, answers a GET with
// the body kept under the path (404 when none) and refuses a request without the basic credentials
// it is given (401).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using HttpStandIns;

namespace FileServerStandIn
{
    public class FileServer : HttpStandIn
    {
        private readonly string _credentials;

        /// <summary>
        /// The files kept, by path (e.g. /in/users.csv).
        /// </summary>
        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18561/) for the user and password.
        /// </summary>
        public FileServer(string prefix, string username, string password) : base(prefix)
        {
            _credentials = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            if (request.Headers["Authorization"] != _credentials)
            {
                response.StatusCode = 401;
                response.AddHeader("WWW-Authenticate", "Basic realm=\"files\"");
                return;
            }
            var path = request.Url.AbsolutePath;
            if (request.HttpMethod == "GET")
            {
                if (!Files.TryGetValue(path, out var body))
                {
                    response.StatusCode = 404;
                    return;
                }
                response.OutputStream.Write(body, 0, body.Length);
                return;
            }
            using (var content = new MemoryStream())
            {
                request.InputStream.CopyTo(content);
                Files[path] = content.ToArray();
            }
            Write(response, "stored " + path);
        }
    }
}
