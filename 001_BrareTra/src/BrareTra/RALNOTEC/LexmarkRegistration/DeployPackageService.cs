/*
 * Queries and flashes a printer-style device over its embedded web endpoints and wraps every
 * outcome in an APIResult<T> holding Data, Message, Status and Exception. The async methods share
 * one pattern: build an HttpRequestMessage against BaseUrl, attach the caller's raw session cookie
 * where needed, send it through the inherited ExecuteAsync, then map selected HTTP status codes
 * onto ValidationErrorType values. FlashBundle runs synchronously instead. It encrypts a small
 * JSON document with an embedded public key, PUTs it with HttpWebRequest, and turns the XML reply
 * into FLSInformation by way of JSON. Exceptions are caught in each method and returned in the
 * result rather than rethrown, so callers must inspect Status rather than rely on Data being set.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.LexmarkRegistration.Enums;
using BrareTra.RALNOTEC.LexmarkRegistration.Extensions;
using BrareTra.RALNOTEC.LexmarkRegistration.Models;
using BrareTra.RALNOTEC.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    /// <summary>
    /// Relies on BaseService for BaseUrl and ExecuteAsync, which every async request here goes
    /// through.
    /// </summary>
    internal class DeployPackageService : BaseService
    {
        #region Define Variables

        /// <summary>
        /// Static, so all instances share one logger; in this class only FlashBundle writes to it.
        /// </summary>
        private static readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion

        #region Services

        private string _baseUrl;
        private static object _lockObj = new object();
        internal static DeployPackageService Instance = null;

        public async Task<APIResult<string>> GetESFVersion()
        {
            APIResult<string> result = new APIResult<string>();
            // Sent without a session cookie, unlike the other device calls.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, this.BaseUrl + "io/esf/systems/eSFServices/1.0");

            try
            {
                HttpResponseMessage response = await this.ExecuteAsync(request);

                if (response != null && response.Content != null)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // Only a body exactly equal to "ESF Not Available" (ordinal,
                        // case-sensitive) keeps that text; any other body, including an empty one,
                        // becomes "ESF Available". Both cases still report Success.
                        result.Data = await response.Content.ReadAsStringAsync() == "ESF Not Available" ? "ESF Not Available" : "ESF Available";
                        result.Status = ValidationErrorType.Success;
                    }
                    else if (response.StatusCode == HttpStatusCode.NotFound || response.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        // A missing endpoint (404) or unavailable service (503) is read as ESF
                        // being absent, and reported as BadReques with a message rather than as a
                        // server error.
                        result.Message = "ESF Not Available";
                        result.Status = ValidationErrorType.BadReques;
                    }
                    else
                    {
                        result.Message = "Error GetESFVersion for Device";
                        result.Status = ValidationErrorType.ServerError;
                    }
                }
                else
                {
                    // A null response or null content gives BadReques with no Message and no Data.
                    result.Status = ValidationErrorType.BadReques;
                }
            }
            catch (Exception ex)
            {
                // The exception is kept in two forms: formatted text through the MessageTrace
                // extension and the object itself for callers that need the stack.
                result.Message = ex.MessageTrace();
                result.Exception = ex;
                result.Status = ValidationErrorType.ServerError;
            }

            return result;
        }

        public async Task<APIResult<string>> GetAppsNames(SessionCookie sessionCookie, PlatformLevel platformLevel)
        {
            APIResult<string> result = new APIResult<string>();
            // eSF3_3 devices list installed apps from the cassettes endpoint; every other platform
            // level uses mobile/solutions.
            string uri = platformLevel == PlatformLevel.eSF3_3 ? "io/esf/systems/eAS-Cassettes/1.0/cassettes" : "mobile/solutions";
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, this.BaseUrl + uri);
            // sessionCookie is dereferenced before the try block, so a null SessionCookie throws
            // to the caller instead of becoming a ServerError result.
            request.Headers.TryAddWithoutValidation("cookie", sessionCookie.sessionCookie);

            try
            {
                HttpResponseMessage response = await this.ExecuteAsync(request);

                if (response != null && response.Content != null)
                {
                    // Only 500, 200 and 401 are handled; any other status falls through and leaves
                    // the result as constructed, with Data and Message unset.
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.InternalServerError:
                            result.Message = "Error Get Solutions";
                            result.Status = ValidationErrorType.ServerError;
                            break;
                        case HttpStatusCode.OK:
                            result.Data = await response.Content.ReadAsStringAsync();
                            result.Status = ValidationErrorType.Success;
                            break;
                        case HttpStatusCode.Unauthorized:
                            result.Message = "Unauthorized token";
                            result.Status = ValidationErrorType.Unauthorized;
                            break;
                    }
                }
                else
                {
                    result.Status = ValidationErrorType.BadReques;
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.MessageTrace();
                result.Exception = ex;
                result.Status = ValidationErrorType.ServerError;
            }

            return result;
        }

        public async Task<APIResult<string>> GetSerialNumber(SessionCookie sessionCookie)
        {
            APIResult<string> result = new APIResult<string>();
            // A POST with no body; the raw response text is returned unparsed, so extracting the
            // serial number is left to the caller.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, this.BaseUrl + "system/xmlparser/1.0");
            request.Headers.TryAddWithoutValidation("cookie", sessionCookie.sessionCookie);

            try
            {
                HttpResponseMessage response = await this.ExecuteAsync(request);

                if (response != null && response.Content != null)
                {
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.InternalServerError:
                            result.Message = "Error Get SerialNumber";
                            result.Status = ValidationErrorType.ServerError;
                            break;
                        case HttpStatusCode.OK:
                            result.Data = await response.Content.ReadAsStringAsync();
                            result.Status = ValidationErrorType.Success;
                            break;
                        case HttpStatusCode.Unauthorized:
                            result.Message = "Unauthorized token";
                            result.Status = ValidationErrorType.Unauthorized;
                            break;
                    }
                }
                else
                {
                    result.Status = ValidationErrorType.BadReques;
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.MessageTrace();
                result.Exception = ex;
                result.Status = ValidationErrorType.ServerError;
            }

            return result;
        }

        #endregion
        #region FlashBundle

        /// <summary>
        /// SerializeXmlNode makes the XML root element a top-level JSON property, so FLSInformation
        /// has to mirror that nested layout. Malformed XML throws XmlException, which FlashBundle's
        /// catch records.
        /// </summary>
        private FLSInformation GetFlashInformation(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            string xmlson = JsonConvert.SerializeXmlNode(doc);
            return JsonConvert.DeserializeObject<FLSInformation>(xmlson);
        }

        public APIResult<FLSInformation> FlashBundle(string lesServer, PlatformLevel platformLevel, string redistributablePath)
        {
            APIResult<FLSInformation> result = new APIResult<FLSInformation>();
            const string public_key = @"-----BEGIN PUBLIC KEY-----
MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEA7KHcG4whpv1vH2JF14sK
fvTdz1zm5mmL7PWjz4I0tqi8pWIZw6PBI/EUulEmyMYdQ3fxol0VeHXfCaZJcRmX
mekKgBaR1onAE0dAYfvvv5YWm3AIyP5WMq/lC8vZXmU0/vobMKR5WZ6OYb6rhddk
uFhDD/TCJE22kWpPJyRr1/8mOUZGQvXUpO8orlvXxi/GRi8EZZW/Hl8M5Neeev0X
05SF44UFpAEkfgFqiLyujahW09VYdfD9A8pgOMjvSmZRdnyV+34AK5OKFR5jq/oT
8hva0FuELE93tNtG097MS/P3Hf/lhSH5En9WLJBs4c+0f97wxOfisk0XzJUcZrha
EQIDAQAB
-----END PUBLIC KEY-----";
            string jsonToEncrypt = string.Format(@"{{""lesserver"": ""{0}/api/v2/bundle/{1}""}}",
                lesServer, platformLevel.DisplayName());
            Encryption.PublicKeyToEncrypt pk = new Encryption.PublicKeyToEncrypt();
            string body = pk.Encrypt(jsonToEncrypt, public_key);
            // Because + binds tighter than ??, a non-null redistributablePath replaces the whole
            // URL. Otherwise LDDM devices use firmware/v1 and all others use firmware/1.0/flash
            // under BaseUrl.
            string url = redistributablePath ?? this.BaseUrl + (platformLevel == PlatformLevel.LDDM ? "firmware/v1" : "firmware/1.0/flash");
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
            request.Method = "PUT";
            request.ContentType = "application/octet-stream";
            // HttpWebRequest needs the length before the request stream is opened, and the stream
            // then expects exactly that many bytes to be written.
            request.ContentLength = System.Text.Encoding.Default.GetByteCount(body);
            _logger.Info($"{nameof(FlashBundle)} {url}");
            // Applies to this request only: the server certificate is accepted only when the
            // platform reports no SSL policy errors.
            request.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            try
            {
                // Closing the writer completes the request body; GetResponse below can only send
                // once all declared bytes have been written.
                var streamWriter = new System.IO.StreamWriter(request.GetRequestStream());
                {
                    streamWriter.Write(body);
                    streamWriter.Flush();
                    streamWriter.Close();
                }

                // GetResponse throws WebException for error status codes, and the catch below
                // records that as ServerError with the exception attached.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            using (var reader = new System.IO.StreamReader(response.GetResponseStream()))
                            {
                                // The whole response is read into memory and parsed as XML; a
                                // parse failure also lands in the catch below.
                                result.Data = this.GetFlashInformation(reader.ReadToEnd());
                                result.Status = ValidationErrorType.Success;
                            }
                            break;
                        case HttpStatusCode.Unauthorized:
                            result.Message = "Unauthorized token";
                            result.Status = ValidationErrorType.Unauthorized;
                            break;
                        default:
                            result.Message = "Error in bundle execution";
                            result.Status = ValidationErrorType.ServerError;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                result.Exception = ex;
                // Unlike the async methods, failures here are also written to the logger before
                // being returned.
                result.SetMessageType(ValidationErrorType.ServerError, ex.MessageTrace());
            }
            return result;
        }

        /// <summary>
        /// The callback method that gets called when the request stream is obtained.
        /// </summary>
        /// <param name="ar">The result of an asynchronous operation.</param>
        public void EndGetStreamCallback(IAsyncResult ar) { }

        #endregion

        #region LexmarkLDDM

        public async Task<APIResult<string>> GETExecuteAPI(SessionCookie sessionCookie)
        {
            APIResult<string> result = new APIResult<string>();
            // Reports what is installed on an LDDM-level device and returns the raw body.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, this.BaseUrl + "api/v1/installed");
            request.Headers.TryAddWithoutValidation("cookie", sessionCookie.sessionCookie);

            try
            {
                HttpResponseMessage response = await this.ExecuteAsync(request);

                if (response != null && response.Content != null)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        result.Data = await response.Content.ReadAsStringAsync();
                        result.Status = ValidationErrorType.Success;
                    }
                    else if (response.StatusCode == HttpStatusCode.Forbidden)
                    {
                        // A 403 here means the device needs operator setup first. The instruction
                        // text is stored in Data and also passed to SetMessageType with Forbidden,
                        // so callers reading either field get the guidance.
                        result.Data = "Please go to the Lexmark device embedded web server (Simulate in your browser" +
                            " accessing http://$printerIP) and fix the \"Device Quotas\" pending requirements." +
                            " After completing the required fields you must LOG OUT before registering the device" +
                            " on the Cloud Portal.";
                        result.SetMessageType(ValidationErrorType.Forbidden, result.Data);
                    }
                    else if (response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        result.Message = "Error GET_LDDM";
                        result.Status = ValidationErrorType.ServerError;
                    }
                    else if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        result.Message = "Unauthorized token";
                        result.Status = ValidationErrorType.Unauthorized;
                    }
                }
                else
                {
                    // As in the other methods, status codes not listed above leave the result
                    // untouched, while a null response or content gives BadReques.
                    result.Status = ValidationErrorType.BadReques;
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.MessageTrace();
                result.Exception = ex;
                result.Status = ValidationErrorType.ServerError;
            }
            return result;
        }

        #endregion


        private static void LaunchNewWindow(object wait)
        {
            if (!string.IsNullOrEmpty((string)wait))
            {
                System.Diagnostics.Process.Start(@"firefox", (string)wait);
                System.Threading.Thread.Sleep(5000);
            }
        }

        private MultipartFormDataContent GetMultipartFormDataContent()
        {
            return null;
        }
    }
}
