/*
 * Drives an embedded-application platform on a networked device over HTTP. The constructor builds
 * three servlet URLs under dsdk/ from the device address and stores the administrator's
 * user:password pair. Start, end and start-application calls go through sendServletRequest, which
 * posts form fields with a Basic Authorization header. The device-information, install, priority
 * and uninstall calls each build their own request to the info servlet without that header. Every
 * call turns a 200 reply into IsSuccess true and any other status into IsSuccess false plus one
 * validation error; exceptions thrown by SendAsync reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RicohRegistration.Enums;
using BrareTra.RALNOTEC.RicohRegistration.Models;
using System.Net.Http.Headers;

namespace BrareTra.RALNOTEC.RicohRegistration
{
    internal class DSDKManagementService : BaseService
    {
        /// <summary>
        /// Full servlet URLs, fixed in the constructor; each request in this class targets one of
        /// them.
        /// </summary>
        private readonly string applicationEndServletUrl;
        private readonly string applicationInfoServletUrl;
        private readonly string applicationStartServletUrl;

        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Shared instance that the static UseNewUrl reads, so it must be assigned before UseNewUrl
        /// is called or a NullReferenceException follows.
        /// </summary>
        internal static DSDKManagementService Instance;
        /// <summary>
        /// Holds adminUsername:adminPassword joined by a colon, the plain form that
        /// getAuthorisationHeader Base64-encodes for the Basic scheme.
        /// </summary>
        private readonly string AuthenticationKey;
        /// <summary>
        /// Sent instead of AuthenticationKey only when useDefaultCredentials is true; every caller
        /// in this class passes false.
        /// </summary>
        private readonly string DefaultCredentialsKey = "admin:";

        /// <summary>
        /// The DSDK servlets of the device at the address (its info, start and end servlets),
        /// reached as its administrator.
        /// </summary>
        public DSDKManagementService(string machineAddress, string adminUsername, string adminPassword) : base("http://" + machineAddress + "/")
        {
            applicationInfoServletUrl = Client.BaseAddress + "dsdk/appinfo";
            applicationStartServletUrl = Client.BaseAddress + "dsdk/appstart";
            applicationEndServletUrl = Client.BaseAddress + "dsdk/append";
            AuthenticationKey = adminUsername + ":" + adminPassword;
        }

        public static async Task<bool> UseNewUrl(string machineAddress)
        {
            // Returns false only when the start servlet answers 200 and the device then reports a
            // DeviceKind other than Unknown. A null result, a failed start, a missing device
            // object or an Unknown kind all return true.
            BrareTra.RALNOTEC.Models.APIResult result = await Instance.StartServlet();
            if (result != null)
            {
                if (result.IsSuccess)
                {
                    // Device information is asked for only after a successful start.
                    APIResult<DeviceInformation> devInfoResult = await Instance.GetDeviceInformation();

                    DeviceInformation deviceInformation = devInfoResult.Object;
                    if (deviceInformation != null && deviceInformation.Kind != BrareTra.RALNOTEC.RicohRegistration.Enums.DeviceKind.Unknown)
                        return false;
                }
                else
                    Console.WriteLine("Source: " + Instance.applicationStartServletUrl + " | Success: " + result.Success + " | Error: " + result.Message);
                return true;
            }
            return true;
        }

        public async Task<APIResult> EndServlet(Dictionary<string, string> parameters)
        {
            return await sendServletRequest(applicationEndServletUrl, parameters, false);
        }

        public async Task<APIResult<DeviceInformation>> GetDeviceInformation()
        {
            var result = new APIResult<DeviceInformation>();

            var client = new HttpClient();

            var content = new FormUrlEncodedContent(new[] {new KeyValuePair<string, string>("command", "devinfo")});
            var request = new HttpRequestMessage(HttpMethod.Get, applicationInfoServletUrl + "?devinfo");

            HttpResponseMessage response = await client.SendAsync(request);

            // Only status 200 counts as success; the body is read and parsed only in that branch,
            // so on any other status Data keeps its default.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                string stringResult = await response.Content.ReadAsStringAsync();
                result.IsSuccess = true;

                // the device's answer is its device information document (DeviceInformation.Parse)
                result.Data = DeviceInformation.Parse(stringResult);
            }
            else if (response.StatusCode != HttpStatusCode.OK)
            {
                result.IsSuccess = false;
                result.ValidationErrors.Add(new APIValidationError("GetDeviceInfo",
                    "Could not reach device to get device info.", ValidationErrorType.Error));
            }

            return result;
        }

        public async Task<APIResult> InstallApplication(string applicationPath)
        {
            APIResult result = new APIResult();

            var content = new MultipartFormDataContent();

            // The file stays open until SendAsync finishes, because StreamContent reads from it
            // while the request is sent. FileShare.Read lets other readers open it meanwhile, and
            // a missing path throws before any request is made.
            using (var stream = new FileStream(applicationPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096))
            {
                var file = new StreamContent(stream);
                // The jar goes up as one multipart part named jarFile, carrying the file's own
                // name and an application/jar content type.
                file.Headers.ContentType = new MediaTypeHeaderValue("application/jar");

                content.Add(file, "jarFile", Path.GetFileName(applicationPath));

                // Allows the upload up to ten minutes instead of HttpClient's default of 100
                // seconds; exceeding it throws rather than returning a failed result.
                var client = new HttpClient
                {
                    Timeout = TimeSpan.FromMinutes(10)
                };

                // Posted to the info servlet URL itself, with no command in the query string.
                var request = new HttpRequestMessage(HttpMethod.Post, applicationInfoServletUrl)
                {
                    Content = content
                };

                HttpResponseMessage response = await client.SendAsync(request);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    string stringResult = await response.Content.ReadAsStringAsync();
                    result.IsSuccess = true;
                }
                else if (response.StatusCode != HttpStatusCode.OK)
                {
                    result.IsSuccess = false;
                    result.ValidationErrors.Add(new APIValidationError("InstallApplication",
                        "Could not reach device to install application.", ValidationErrorType.Error));
                }
            }

            return result;
        }

        public async Task<APIResult> SetFunctionPriority(string applicationId)
        {
            APIResult result = new APIResult();

            // The command goes both as a form field and as the query string, with the application
            // id only in the body.
            var values = new[]
            {
                new KeyValuePair<string, string>("command", "setuapppriority"),
                new KeyValuePair<string, string>("appId", applicationId)
            };

            var content = new FormUrlEncodedContent(values);

            var client = new HttpClient();

            var request = new HttpRequestMessage(HttpMethod.Post, applicationInfoServletUrl + "?setuapppriority")
            {
                Content = content
            };

            HttpResponseMessage response = await client.SendAsync(request);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                string stringResult = await response.Content.ReadAsStringAsync();
                result.IsSuccess = true;
            }
            else if (response.StatusCode != HttpStatusCode.OK)
            {
                result.IsSuccess = false;
                result.ValidationErrors.Add(new APIValidationError("SetFunctionPriority",
                    "Could not reach device to set function priority.", ValidationErrorType.Error));
            }

            return result;
        }

        public async Task<APIResult> StartApplication(string applicationId)
        {
            APIResult<DeviceInformation> deviceInformationResult = await GetDeviceInformation();

            // Posts APP_UID=applicationId to the start servlet with the configured administrator
            // credentials.
            return await sendServletRequest(applicationStartServletUrl,
                new Dictionary<string, string> {{"APP_UID", applicationId}}, false);
        }

        public async Task<APIResult> UninstallApplication(string applicationId, bool restart = false)
        {
            APIResult result = new APIResult();

            // Same pattern as SetFunctionPriority: the command appears in both body and query,
            // alongside the application id and a response_type field.
            var values = new[]
            {
                new KeyValuePair<string, string>("command", "appli_delete"),
                new KeyValuePair<string, string>("appId", applicationId),
                new KeyValuePair<string, string>("response_type", "32")
            };

            var content = new FormUrlEncodedContent(values);

            var client = new HttpClient();

            var request = new HttpRequestMessage(HttpMethod.Post, applicationInfoServletUrl + "?appli_delete")
            {
                Content = content
            };
            HttpResponseMessage response = await client.SendAsync(request);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                string stringResult = await response.Content.ReadAsStringAsync();
                result.IsSuccess = true;
            }
            else if (response.StatusCode != HttpStatusCode.OK)
            {
                result.IsSuccess = false;
                result.ValidationErrors.Add(new APIValidationError("UninstallApplication",
                    "Could not reach device to uninstall application.", ValidationErrorType.Error));
            }

            return result;
        }

        private AuthenticationHeaderValue getAuthorisationHeader(bool useDefaultCredentials = false)
        {
            // For a key admin:secret the header becomes Basic YWRtaW46c2VjcmV0, the UTF-8 bytes of
            // the key in Base64.
            return new AuthenticationHeaderValue("Basic", Convert.ToBase64String(
                System.Text.Encoding.UTF8.GetBytes(useDefaultCredentials ? DefaultCredentialsKey : AuthenticationKey)));
        }

        private MultipartFormDataContent getContentString()
        {
            return new MultipartFormDataContent();
        }

        private async Task<APIResult> sendServletRequest(string uri, Dictionary<string, string> parameters, bool useDefaultCredentials)
        {
            // Creates a fresh HttpClient for each call and delegates to the overload below.
            return await sendServletRequest(new HttpClient(), uri, parameters, useDefaultCredentials);
        }

        private async Task<APIResult> sendServletRequest(HttpClient client, string uri, Dictionary<string, string> parameters, bool useDefaultCredentials)
        {
            APIResult result = new APIResult();

            // Each dictionary entry becomes one url-encoded field; StartServlet's parameters yield
            // the body command=start&mode=2.
            var content = new FormUrlEncodedContent(parameters);

            var request = new HttpRequestMessage(HttpMethod.Post, uri)
            {
                Content = content
            };
            // Only requests sent through this method carry credentials.
            request.Headers.Authorization = getAuthorisationHeader(useDefaultCredentials);

            HttpResponseMessage response = await client.SendAsync(request);
            // Any status other than 200, including other 2xx codes, is reported as a failure
            // naming the URI.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                string stringResult = await response.Content.ReadAsStringAsync();
                result.IsSuccess = true;
            }
            else if (response.StatusCode != HttpStatusCode.OK)
            {
                result.IsSuccess = false;
                result.ValidationErrors.Add(new APIValidationError("sendServletRequest",
                    "Did not get expected response status response from uri: " + uri, ValidationErrorType.Error));
            }

            return result;
        }

        public async Task<APIResult> StartServlet()
        {
            // mode is sent as the string 2; UseNewUrl treats this call's success as its first
            // step.
            return await sendServletRequest(applicationStartServletUrl,
                new Dictionary<string, string> {{"command", "start"}, {"mode", "2"}}, false);
        }

        private static async Task<bool> TryForError(string url)
        {
            // Returns true when the URL answers without error. GetResponseAsync throws
            // WebException for error statuses such as 404 and for unreachable hosts, and the catch
            // turns every such exception into false.
            try
            {
                var webResponseRequest = (HttpWebResponse) await WebRequest.Create(url).GetResponseAsync();
                return true;
            }
            catch
            {
                // ignored
            }

            return false;
        }
    }
}
