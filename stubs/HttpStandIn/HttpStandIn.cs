// Shared by the HTTP stand-ins in stubs/ (IDMCloud, TorvibexHub, KyoceraMfp, IumServer), which stand in
// for services and devices that can't be had: serves a listener prefix on this machine on a background
// thread and hands each request, one at a time, to the stand-in's Answer; an exception there answers
// 500 with its message.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace HttpStandIns
{
    public abstract class HttpStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// Held while a request is answered; the stand-ins' own members hold it too.
        /// </summary>
        protected readonly object Gate = new object();

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18541/).
        /// </summary>
        protected HttpStandIn(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        protected abstract void Answer(HttpListenerRequest request, HttpListenerResponse response);

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                try
                {
                    lock (Gate) Answer(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    Write(context.Response, ex.Message);
                }
                context.Response.Close();
            }
        }

        protected static void Write(HttpListenerResponse response, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The fields of a form-encoded body (read by hand: System.Web's HttpUtility swaps the
        /// configuration of the process that serves the stand-in under Mono).
        /// </summary>
        protected static Dictionary<string, string> Form(string body)
        {
            return body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(pair => pair.Split(new[] { '=' }, 2))
                .ToDictionary(pair => Uri.UnescapeDataString(pair[0].Replace('+', ' ')), pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : "");
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
