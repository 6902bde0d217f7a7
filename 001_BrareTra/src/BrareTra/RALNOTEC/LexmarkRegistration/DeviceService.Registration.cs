using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.LexmarkRegistration.Enums;
using BrareTra.RALNOTEC.LexmarkRegistration.Models;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Properties;

namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    /// <summary>
    /// A Lexmark device's registrations with servers, through the FLS services of its web glue:
    /// what the device is, the keys registered on it and the configuration of its FLS application.
    /// Each call opens a session with the administrator's password; its time goes to the time logger.
    /// </summary>
    public partial class DeviceService
    {
        private readonly TimeLogger _timeLogger;

        public DeviceService(TimeLogger timeLogger)
        {
            _timeLogger = timeLogger;
        }

        /// <summary>
        /// What the device tells of itself, and the security key its registration holds for the secret.
        /// </summary>
        public Task<FLSResult<FLSInformation>> PerformIdentityAsync(Uri deviceUri, string userName, string password, string secret)
        {
            return CallAsync<FLSInformation>("Identity", deviceUri.Authority, userName, password, HttpMethod.Get, WebGlueResources.IdentityPath + "?secret=" + Uri.EscapeDataString(secret ?? ""), null);
        }

        /// <summary>
        /// Registers the key with the secret on the device.
        /// </summary>
        public Task<FLSResult<RegistrationResults>> RegistrationAsync(Uri deviceUri, string userName, string password, string registrationKey, string secret)
        {
            return CallAsync<RegistrationResults>("Registration", deviceUri.Authority, userName, password, HttpMethod.Post, WebGlueResources.RegistrationsPath, new { key = registrationKey, secret });
        }

        /// <summary>
        /// Removes the registration of the key from the device (of that model and serial number).
        /// </summary>
        public Task<FLSResult<string>> UnregistrationAsync(Uri deviceUri, RegistrationLocation location, string userName, string password, string secret)
        {
            return CallAsync<string>("Unregistration", deviceUri.Authority, userName, password, HttpMethod.Delete,
                $"{WebGlueResources.RegistrationsPath}?key={Uri.EscapeDataString(location.RegistrationKey ?? "")}&model={Uri.EscapeDataString(location.ModelName ?? "")}&serial={Uri.EscapeDataString(location.SerialNumber ?? "")}", null);
        }

        /// <summary>
        /// Configures the device's FLS application with the secret; answers the platform level it then runs.
        /// </summary>
        public Task<FLSResult<PlatformLevel>> ConfigureAsync(Uri deviceUri, string userName, string password, string secret)
        {
            return CallAsync<PlatformLevel>("Configuration", deviceUri.Authority, userName, password, HttpMethod.Put, WebGlueResources.ConfigurationPath, new { secret });
        }

        /// <summary>
        /// Creates a guest (service) account on the device: its user id and password.
        /// </summary>
        public Task<FLSResult<System.Collections.Generic.Dictionary<string, string>>> CreateGuestAccountAsync(Uri deviceUri, string userName, string password)
        {
            return CallAsync<System.Collections.Generic.Dictionary<string, string>>("Guest account", deviceUri.Authority, userName, password, HttpMethod.Post, WebGlueResources.AccountsPath, new { guest = true });
        }

        /// <summary>
        /// Removes the device's registrations but the one holding the security key.
        /// </summary>
        public async Task<InvokeResult> RemoveOldEntriesAsync(string ipOrHost, string userName, string password, string securityKey)
        {
            var result = await CallAsync<string>("Old registrations removal", ipOrHost, userName, password, HttpMethod.Delete, WebGlueResources.RegistrationsPath + "?except=" + Uri.EscapeDataString(securityKey ?? ""), null).ConfigureAwait(false);
            return result.InvokeResult;
        }

        private async Task<FLSResult<T>> CallAsync<T>(string step, string ipOrHost, string userName, string password, HttpMethod method, string path, object body)
        {
            var started = DateTime.UtcNow;
            try
            {
                using (var webGlue = new WebGlueService(new DeviceInformation { IP = ipOrHost }))
                {
                    var session = await webGlue.AuthSession(new AuthSession { AuthURL = new Uri(webGlue.BaseURI + WebGlueResources.SessionPath), AuthPIN = Uri.EscapeDataString(password ?? ""), MFPUserID = userName, MFPPassword = password }).ConfigureAwait(false);
                    if (!session.Success)
                        return new FLSResult<T> { InvokeResult = new InvokeResult(session.HttpStatus, $"{step}: no session could be opened on the device {ipOrHost} ({session.HttpStatus}).") };

                    using (var client = HttpConnectionService.GetClient(webGlue.BaseURI, Settings.Default.Timeout))
                    using (var request = new HttpRequestMessage(method, path))
                    {
                        request.Headers.Add(session.Data.Key, session.Data.Value);
                        if (body != null)
                            request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                        var response = await client.SendAsync(request).ConfigureAwait(false);
                        var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (!response.IsSuccessStatusCode)
                            return new FLSResult<T> { InvokeResult = new InvokeResult(response.StatusCode, $"{step} on the device {ipOrHost} failed: {text}") };
                        return new FLSResult<T>
                        {
                            InvokeResult = new InvokeResult(response.StatusCode, $"{step} on the device {ipOrHost} done."),
                            Data = string.IsNullOrEmpty(text) ? default(T) : JsonConvert.DeserializeObject<T>(text)
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                return new FLSResult<T> { InvokeResult = InvokeResult.ExceptionResult($"{step} on the device {ipOrHost} failed: {ex.Message}") };
            }
            finally
            {
                _timeLogger.Log(step, DateTime.UtcNow - started);
            }
        }
    }

    /// <summary>
    /// A device call's answer and the data it held.
    /// </summary>
    public class FLSResult<T>
    {
        public InvokeResult InvokeResult { get; set; }

        public T Data { get; set; }
    }

    /// <summary>
    /// Logs how long each step of a device's registration took, under its subject (the key and device).
    /// </summary>
    public class TimeLogger
    {
        private readonly string _subject;
        private readonly NLog.ILogger _logger;

        public TimeLogger(string subject, NLog.ILogger logger)
        {
            _subject = subject;
            _logger = logger;
        }

        public void Log(string step, TimeSpan took)
        {
            _logger.Debug("{0}: {1} took {2} ms", _subject, step, (int)took.TotalMilliseconds);
        }
    }

    /// <summary>
    /// Where a registration is: its key on the device of that model and serial number.
    /// </summary>
    public class RegistrationLocation
    {
        public RegistrationLocation(string registrationKey, string modelName, string serialNumber)
        {
            RegistrationKey = registrationKey;
            ModelName = modelName;
            SerialNumber = serialNumber;
        }

        public string RegistrationKey { get; }
        public string ModelName { get; }
        public string SerialNumber { get; }
    }

    /// <summary>
    /// How much of the registration is logged: debug lines when the logger writes them, the FLS
    /// details when it writes traces.
    /// </summary>
    public class FLSAppSettings
    {
        public static bool PrintDebug { get; private set; }
        public static bool PrintLogDebuggerInfo { get; private set; }
        public static bool IsAnyLogDebugInfoAllowed { get { return PrintDebug || PrintLogDebuggerInfo; } }

        public static FLSAppSettings CreateFrom(NLog.ILogger log)
        {
            PrintDebug = log.IsDebugEnabled;
            PrintLogDebuggerInfo = log.IsTraceEnabled;
            return new FLSAppSettings();
        }
    }

    public static class FLSConfig
    {
        /// <summary>
        /// The TCP port a legacy device takes the server's address to trust on.
        /// </summary>
        public const int TcpLegacyPort = 9500;
    }
}
