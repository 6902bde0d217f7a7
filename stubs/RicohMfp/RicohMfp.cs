// Stand-in for a Ricoh MFP's SmartSDK services (the device, which can't be had): a plain HTTP server on this
// machine for the admin site's Ricoh screen. GET /smartsdk/packages (the packages loaded, the serial number),
// /smartsdk/overview (legacy settings, packages, report setting), /smartsdk/report and /smartsdk/services
// (each loaded package's service in the index and the start/stop list, its orders from the package's
// definition); POST /smartsdk/packages loads the cabinet posted (its Package.xml read from the stored
// cabinet: name_version), POST /smartsdk/serviceprogram writes the entries ("Device - Enable" turns reporting
// on or off); PUT /smartsdk/report?level=|debounce=; DELETE /smartsdk/packages?name= (not loaded: 404) and
// /smartsdk/certificates. Its telnet (the port given) takes the administrator, the password and one
// command: SSDK LIST (echoed, the packages listed) or SSDK DELETE "name".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Net;
using System.Text;
using HttpStandIns;

namespace RicohMfpStandIn
{
    public class RicohMfp : HttpStandIn, IDisposable
    {
        private readonly string _serialNumber;
        private readonly string _model;

        /// <summary>
        /// The SmartSDK packages loaded (name: its service's start and stop order), whether the device
        /// reports and to which client services URL (as set on the device), and whether its client
        /// certificates were removed.
        /// </summary>
        public Dictionary<string, (int Start, int Stop)> Packages { get; } = new Dictionary<string, (int, int)>();
        public bool ReportEnabled { get; private set; }
        public string ReportServiceUrl { get; set; }
        public bool CertificatesRemoved { get; private set; }
        private readonly TcpListener _telnet;

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18565/) as the device of that model and serial
        /// number, its telnet on that port of 127.0.0.1.
        /// </summary>
        public RicohMfp(string prefix, string model, string serialNumber, int telnetPort) : base(prefix)
        {
            _model = model;
            _serialNumber = serialNumber;
            _telnet = new TcpListener(IPAddress.Loopback, telnetPort);
            _telnet.Start();
            new Thread(ServeTelnet) { IsBackground = true }.Start();
        }

        private void ServeTelnet()
        {
            while (true)
            {
                TcpClient client;
                try { client = _telnet.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                using (client)
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII))
                {
                    reader.ReadLine();
                    reader.ReadLine();
                    string command = reader.ReadLine() ?? "";
                    lock (Gate)
                    {
                        var delete = Regex.Match(command, "^SSDK DELETE \"(.*)\"$");
                        if (delete.Success)
                            Packages.Remove(delete.Groups[1].Value);
                        writer.Write(command + "\r\n" + (delete.Success ? "OK" : string.Join("\r\n", Packages.Keys)) + "\r\n");
                    }
                }
            }
        }

        public new void Dispose()
        {
            _telnet.Stop();
            base.Dispose();
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            AnswerSmartSdk(path, request, response, body);
        }

        private void AnswerSmartSdk(string path, HttpListenerRequest request, HttpListenerResponse response, string body)
        {
            string report = $"<report enabled=\"{ReportEnabled.ToString().ToLowerInvariant()}\" url=\"{ReportServiceUrl}\" level=\"Normal\" debounce=\"0\" />";
            string packages = string.Concat(Packages.Keys.Select(p => $"<package name=\"{p}\" />"));
            if (path == "/smartsdk/packages" && request.HttpMethod == "GET")
                Write(response, $"<packages model=\"{_model}\" serial=\"{_serialNumber}\">{packages}</packages>");
            else if (path == "/smartsdk/overview" && request.HttpMethod == "GET")
                Write(response, $"<device><settings legacyLogLevel=\"2\" legacyLogDebounce=\"0\" /><packages>{packages}</packages>{report}</device>");
            else if (path == "/smartsdk/report" && request.HttpMethod == "GET")
                Write(response, report);
            else if (path == "/smartsdk/services" && request.HttpMethod == "GET")
            {
                string services = string.Concat(Packages.Select(p => $"<service name=\"{p.Key}\" startOrder=\"{p.Value.Start}\" stopOrder=\"{p.Value.Stop}\" />"));
                Write(response, $"<services><index>{services}</index><startstop>{services}</startstop></services>");
            }
            else if (path == "/smartsdk/packages" && request.HttpMethod == "POST")
            {
                var definition = Regex.Match(body, "<Package [^>]*/>");
                if (!definition.Success)
                {
                    response.StatusCode = 400;
                    return;
                }
                Func<string, string> attribute = name => Regex.Match(definition.Value, name + "=\"([^\"]*)\"").Groups[1].Value;
                Packages[attribute("Name") + "_" + attribute("Version")] = (int.Parse(attribute("StartOrder")), int.Parse(attribute("StopOrder")));
            }
            else if (path == "/smartsdk/serviceprogram" && request.HttpMethod == "POST")
            {
                var enable = Regex.Match(body, "name=\"Device - Enable\" bit=\"[^\"]*\" value=\"([^\"]*)\"");
                if (enable.Success)
                    ReportEnabled = enable.Groups[1].Value == "1";
            }
            else if (path == "/smartsdk/report" && request.HttpMethod == "PUT")
                response.StatusCode = 200; // its level and debounce stay Normal and 0
            else if (path == "/smartsdk/packages" && request.HttpMethod == "DELETE")
            {
                if (!Packages.Remove(request.QueryString["name"] ?? ""))
                    response.StatusCode = 404;
            }
            else if (path == "/smartsdk/certificates" && request.HttpMethod == "DELETE")
                CertificatesRemoved = true;
            else
                response.StatusCode = 404;
        }
    }
}
