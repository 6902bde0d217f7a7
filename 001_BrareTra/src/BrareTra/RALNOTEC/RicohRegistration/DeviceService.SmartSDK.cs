/*
 * Talks to a print device over its web services and telnet for registration. The constructor
 * builds one HTTP client for the device address, which sends the administrator's credentials as
 * basic authorization on every request, and reads the telnet port from app settings. The object
 * must be disposed to release that client. Reads go through GetXmlAsync and writes through
 * SendAsync; both turn non-success status codes and thrown exceptions into failed results instead
 * of throwing. GetReportSetting also stores the reported service URL in Settings, so
 * ClientServicesURL is filled only after that call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RicohRegistration.Models;

namespace BrareTra.RALNOTEC.RicohRegistration
{
    /// <summary>
    /// A Ricoh device's SmartSDK registration: its packages, report setting, service programs and
    /// services over its SmartSDK web services (http://address/smartsdk/, the administrator's
    /// credentials as basic authorization), and its SSDK commands over telnet (the port of app
    /// setting RicohTelnetPort, 23 when unset; the administrator signs in first).
    /// </summary>
    public partial class DeviceService : IDisposable
    {
        private readonly RicohRegInfo _regInfo;
        private readonly SmartSdkClient _client;

        public DeviceService(RicohRegInfo regInfo)
        {
            _regInfo = regInfo;
            // MachineAddress may carry a port, which the base address keeps; the telnet path drops
            // it.
            _client = new SmartSdkClient("http://" + regInfo.MachineAddress + "/", regInfo.AdminUsername, regInfo.AdminPassword);
            // A missing or non-numeric RicohTelnetPort setting falls back to 23. For example,
            // "2323" gives 2323 and "abc" gives 23.
            Settings = new DeviceSettings { TelnetPort = int.TryParse(ConfigurationManager.AppSettings["RicohTelnetPort"], out var port) ? port : 23 };
        }

        /// <summary>
        /// The device's telnet port, and the client services URL its report setting names (read with it).
        /// </summary>
        public DeviceSettings Settings { get; }

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// The SmartSDK packages on the device and its serial number.
        /// </summary>
        public async Task<APIResult<SmartSDKPackageOverview>> GetSmartSDKPackageOverview(CancellationToken cancellationToken)
        {
            var answer = await GetXmlAsync("smartsdk/packages", cancellationToken);
            // The serial comes from the root's serial attribute and the package names from each
            // package child. A missing attribute casts to null rather than throwing.
            return answer.Success
                ? new APIResult<SmartSDKPackageOverview>(HttpStatusCode.OK, null, new SmartSDKPackageOverview { SerialNumber = (string)answer.Data.Root.Attribute("serial"), Packages = answer.Data.Root.Elements("package").Select(p => (string)p.Attribute("name")).ToList() })
                : new APIResult<SmartSDKPackageOverview>(answer.HttpStatus, answer.Message);
        }

        /// <summary>
        /// The device's settings, its packages and its report setting.
        /// </summary>
        public async Task<APIResult<DeviceInformation>> GetDeviceOverview()
        {
            var answer = await GetXmlAsync("smartsdk/overview", CancellationToken.None);
            if (!answer.Success)
                return new APIResult<DeviceInformation>(answer.HttpStatus, answer.Message);
            // The settings element may be absent, so its attributes are read with ?. and become
            // null.
            var settings = answer.Data.Root.Element("settings");
            // Packages are read from package elements nested in a packages element, one level
            // deeper than in the package overview.
            return new APIResult<DeviceInformation>(HttpStatusCode.OK, null, new DeviceInformation
            {
                DeviceSetting = new DeviceSetting { LegacyLogLevel = (string)settings?.Attribute("legacyLogLevel"), LegacyLogDebounce = (string)settings?.Attribute("legacyLogDebounce") },
                EmbeddedPackages = answer.Data.Root.Elements("packages").Elements("package").Select(p => new EmbeddedPackage { Name = (string)p.Attribute("name") }).ToList(),
                ReportSetting = ReportSettingOf(answer.Data.Root.Element("report"))
            });
        }

        public async Task<APIResult<ReportSetting>> GetReportSetting()
        {
            var answer = await GetXmlAsync("smartsdk/report", CancellationToken.None);
            if (!answer.Success)
                return new APIResult<ReportSetting>(answer.HttpStatus, answer.Message);
            var setting = ReportSettingOf(answer.Data.Root);
            // Keeps the URL on Settings as a side effect, so later callers can read it without
            // another request.
            Settings.ClientServicesURL = setting.ServiceUrl;
            return new APIResult<ReportSetting>(HttpStatusCode.OK, null, setting);
        }

        public Task<APIResult> SetServiceEventLogLevel(RicohEmbeddedLogLevel level)
        {
            // The level's enum name goes into the query; for example, Normal gives
            // report?level=Normal.
            return SendAsync(HttpMethod.Put, "smartsdk/report?level=" + level, null);
        }

        public Task<APIResult> SetServiceEventLogDebounce(int debounce)
        {
            return SendAsync(HttpMethod.Put, "smartsdk/report?debounce=" + debounce, null);
        }

        /// <summary>
        /// Loads the package's cabinet on the device.
        /// </summary>
        public Task<APIResult> SmartSDK(string packagePath)
        {
            // The whole package file is read into memory and sent as the body, with its file name
            // in the X-File-Name header. A missing file throws here, before the request and
            // outside SendAsync's catch.
            var content = new ByteArrayContent(File.ReadAllBytes(packagePath));
            content.Headers.Add("X-File-Name", Path.GetFileName(packagePath));
            return SendAsync(HttpMethod.Post, "smartsdk/packages", content);
        }

        /// <summary>
        /// Writes the entries of the service program (its code).
        /// </summary>
        public Task<APIResult> SetServiceProgram(string code, List<ServiceProgramWriteInfo> entries)
        {
            // Each entry becomes an entry element with name, bit, value, enable and systemOnly
            // attributes; the boolean values are written as true or false.
            var program = new XElement("serviceprogram", new XAttribute("code", code),
                entries.Select(e => new XElement("entry", new XAttribute("name", e.Name), new XAttribute("bit", e.BitValue), new XAttribute("value", e.ProgramValue), new XAttribute("enable", e.Enable), new XAttribute("systemOnly", e.IsSystemOnly))));
            return SendAsync(HttpMethod.Post, "smartsdk/serviceprogram", new StringContent(program.ToString(), Encoding.UTF8, "application/xml"));
        }

        /// <summary>
        /// The device's services document (its index and start and stop entries).
        /// </summary>
        public Task<APIResult<XDocument>> GetServiceDetails()
        {
            return GetXmlAsync("smartsdk/services", CancellationToken.None);
        }

        public Task<APIResult> DeleteApplication(string packageName)
        {
            // The package name is escaped so spaces or ampersands in it stay inside the query
            // value.
            return SendAsync(HttpMethod.Delete, "smartsdk/packages?name=" + Uri.EscapeDataString(packageName), null);
        }

        /// <summary>
        /// Removes the client certificates from the device.
        /// </summary>
        public Task<APIResult> UpdateCertificates()
        {
            return SendAsync(HttpMethod.Delete, "smartsdk/certificates", null);
        }

        /// <summary>
        /// Signs in on the device's telnet and sends the command; answers what the device wrote back.
        /// </summary>
        public async Task<APIResult<string>> SendTelnetCommand(string command)
        {
            // Any port in MachineAddress is dropped; telnet always uses Settings.TelnetPort.
            var host = _regInfo.MachineAddress.Split(':')[0];
            try
            {
                using (var telnet = new TcpClient())
                {
                    await telnet.ConnectAsync(host, Settings.TelnetPort);
                    var stream = telnet.GetStream();
                    // User name, password and command go out at once as three CRLF-terminated
                    // ASCII lines, without waiting for prompts. Characters outside ASCII become
                    // question marks.
                    var lines = Encoding.ASCII.GetBytes($"{_regInfo.AdminUsername}\r\n{_regInfo.AdminPassword}\r\n{command}\r\n");
                    await stream.WriteAsync(lines, 0, lines.Length);
                    // ReadToEndAsync completes only when the device closes the connection, so the
                    // answer is everything written back until then, prompts included.
                    using (var reader = new StreamReader(stream, Encoding.ASCII))
                        return new APIResult<string>(HttpStatusCode.OK, null, await reader.ReadToEndAsync());
                }
            }
            catch (Exception ex)
            {
                // Connection, write and read errors become ServiceUnavailable, with the host, port
                // and exception message.
                return new APIResult<string>(HttpStatusCode.ServiceUnavailable, $"Telnet to {host}:{Settings.TelnetPort} failed: {ex.Message}");
            }
        }

        /// <summary>
        /// Turns a report element into a ReportSetting. A missing element or attribute gives
        /// disabled, no URL, Normal level and debounce 0, and an unrecognised level name also gives
        /// Normal.
        /// </summary>
        private static ReportSetting ReportSettingOf(XElement report)
        {
            return new ReportSetting
            {
                IsEnabled = (bool?)report?.Attribute("enabled") ?? false,
                ServiceUrl = (string)report?.Attribute("url"),
                Level = Enum.TryParse((string)report?.Attribute("level"), out RicohEmbeddedLogLevel level) ? level : RicohEmbeddedLogLevel.Normal,
                Debounce = (int?)report?.Attribute("debounce") ?? 0
            };
        }

        private async Task<APIResult<XDocument>> GetXmlAsync(string path, CancellationToken cancellationToken)
        {
            try
            {
                var response = await _client.Http.GetAsync(path, cancellationToken);
                var text = await response.Content.ReadAsStringAsync();
                // A success status whose body is not XML makes XDocument.Parse throw, and the
                // catch turns that into a ServiceUnavailable result.
                return response.IsSuccessStatusCode ? new APIResult<XDocument>(HttpStatusCode.OK, null, XDocument.Parse(text)) : new APIResult<XDocument>(response.StatusCode, $"{path}: {response.StatusCode} {text}");
            }
            catch (Exception ex)
            {
                return new APIResult<XDocument>(HttpStatusCode.ServiceUnavailable, $"{path}: {ex.Message}");
            }
        }

        private async Task<APIResult> SendAsync(HttpMethod method, string path, HttpContent content)
        {
            try
            {
                var response = await _client.Http.SendAsync(new HttpRequestMessage(method, path) { Content = content });
                // The body is read only on failure and goes into the message after the path and
                // status. For example, a 404 on the level request gives
                // "smartsdk/report?level=Normal: NotFound" followed by the body.
                return new APIResult(response.StatusCode, response.IsSuccessStatusCode ? null : $"{path}: {response.StatusCode} {await response.Content.ReadAsStringAsync()}");
            }
            catch (Exception ex)
            {
                return new APIResult(HttpStatusCode.ServiceUnavailable, $"{path}: {ex.Message}");
            }
        }

        /// <summary>
        /// Holds the telnet port fixed at construction and the service URL that GetReportSetting
        /// fills in.
        /// </summary>
        public class DeviceSettings
        {
            public int TelnetPort { get; set; }
            public string ClientServicesURL { get; set; }
        }

        private sealed class SmartSdkClient : BaseService
        {
            public SmartSdkClient(string baseUrl, string adminUsername, string adminPassword) : base(baseUrl)
            {
                // The credentials are joined as user:password, UTF-8 encoded and Base64 encoded
                // into a Basic header, set once on the client.
                Client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(adminUsername + ":" + adminPassword)));
            }

            /// <summary>
            /// Exposes the base class's Client so DeviceService can send its requests through it.
            /// </summary>
            public HttpClient Http { get { return Client; } }
        }
    }
}
