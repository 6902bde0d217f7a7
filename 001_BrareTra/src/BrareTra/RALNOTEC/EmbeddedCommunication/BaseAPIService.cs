/*
 * Wraps HTTP calls to an embedded web API in a base class whose methods never throw to the caller
 * and always return a result with a status code. Each request method clears the last error and
 * optionally awaits ValidateAuth. It then sends through one of two static shared HttpClient
 * instances, plain or cookie-carrying for authenticated calls, and reads the response as XML.
 * Failures are recorded in per-instance fields that the returned result exposes by pointing its
 * Error back at the service. Authentication session cookies can be copied into a static dictionary
 * under a lock.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    public abstract partial class BaseAPIService
    {
        /// <summary>
        /// These three error fields describe only the most recent call on this instance, because
        /// every request method calls ClearErrors first.
        /// </summary>
        HttpStatusCode _lastStatusCode;
        string _lastAuthError = null;
        Exception _lastException = null;

        protected string _baseUri = null;

        string _username = null;
        string _password = null;

        /// <summary>
        /// Both clients are static, so they are shared by every instance and derived type, even
        /// though each instance has its own _baseUri. The request methods require the relevant
        /// client to be non-null by the time they send.
        /// </summary>
        static HttpClient _httpClient = null;
        static HttpClient _authHttpClient = null;

        static Dictionary<string, string> _cachedCookies = null;
        static object _cookieSync = null;

        /// <summary>
        /// Despite the name, this list holds a single XmlMediaTypeFormatter that uses
        /// XmlSerializer, matching the XML Accept header the clients send.
        /// </summary>
        static List<MediaTypeFormatter> _JsonFormatter;

        static BaseAPIService _current = null;

        public BaseAPIService()
        {
            // _baseUri is still null here, so the base implementation returns the built-in default
            // address. A derived override runs before the derived constructor body has executed.
            _baseUri = BuildDefaultUriForEmbedded(_baseUri);
        }

        public BaseAPIService(string uri)
        {
            _baseUri = uri;

            if (string.IsNullOrEmpty(_baseUri))
                _baseUri = BuildDefaultUriForEmbedded(_baseUri);
        }

        /// <summary>
        /// An empty uri keeps the current _baseUri when one is set, and also keeps the stored
        /// credentials. A non-empty uri replaces the address and forgets the credentials. In both
        /// cases the shared clients and cookie state are dropped for all instances.
        /// </summary>
        public void SetUri(string uri)
        {
            if (string.IsNullOrEmpty(uri))
            {
                _baseUri = BuildDefaultUriForEmbedded(_baseUri);
            }
            else
            {
                _baseUri = uri;
                _username = null;
                _password = null;
            }

            _httpClient = null;
            _authHttpClient = null;

            _cachedCookies = null;
            _cookieSync = null;
        }

        #region "Status & Exceptions"

        public HttpStatusCode LastStatus
        {
            get
            {
                return _lastStatusCode;
            }
        }

        public Exception LastException
        {
            get
            {
                return _lastException;
            }
        }

        public string LastAuthError
        {
            get { return _lastAuthError; }
        }

        /// <summary>
        /// Resetting the status to default (0) is what lets the request methods detect later that
        /// no real status was recorded.
        /// </summary>
        protected void ClearErrors()
        {
            _lastStatusCode = default(HttpStatusCode);
            _lastAuthError = null;
            _lastException = null;
        }

        /// <summary>
        /// Copies the raw response body into outputTo whatever the HTTP status is, and only records
        /// that status. The returned APIResult carries no data.
        /// </summary>
        protected async Task<APIResult> WriteAPIResultsAsync(string method, Stream outputTo, bool requireAuth = false)
        {
            ClearErrors();

            APIResult toRet = new APIResult();

            try
            {
                if (requireAuth)
                    await ValidateAuth().ConfigureAwait(false);

                HttpResponseMessage response;

                if (requireAuth)
                    response = await _authHttpClient.GetAsync(method).ConfigureAwait(false);
                else
                    response = await _httpClient.GetAsync(method).ConfigureAwait(false);

                // The status is stored only after the copy, so if the copy throws, the status
                // stays 0 and the fallback below turns it into BadRequest.
                response.Content.ReadAsStreamAsync().Result.CopyTo(outputTo);                

                _lastStatusCode = response.StatusCode;
            }
            catch (Exception ex)
            {
                _lastException = ex;
            }

            // Example: a connection failure throws before any response, leaving the status at 0,
            // so the result reports 400. A status already set from a response is kept.
            if (LastException != null)
            {
                if (_lastStatusCode == default(HttpStatusCode))
                    _lastStatusCode = System.Net.HttpStatusCode.BadRequest;
            }

            toRet.Status = _lastStatusCode;
            toRet.Error = this;

            return toRet;
        }

        /// <summary>
        /// Posts toPost serialized as XML and deserializes the success body as T. If T is itself an
        /// APIResult, its embedded Status overrides the HTTP one; for example, HTTP 200 with a body
        /// Status of 404 gives a result Status of 404 and sets LastException.
        /// </summary>
        protected async Task<APIResult<T>> ExecuteAPIPostAsync<T, Y>(string method, Y toPost, bool requireAuth = false)
        {
            ClearErrors();

            APIResult<T> toRet = new APIResult<T>();

            try
            {
                if (requireAuth)
                    await ValidateAuth().ConfigureAwait(false);

                HttpResponseMessage response;

                if (requireAuth)
                    response = await _authHttpClient.PostAsXmlAsync(method, toPost).ConfigureAwait(false);
                else
                    response = await _httpClient.PostAsXmlAsync(method, toPost).ConfigureAwait(false);

                _lastStatusCode = response.StatusCode;

                if (response.IsSuccessStatusCode)
                {
                    toRet.Data = await response.Content.ReadAsAsync<T>().ConfigureAwait(false);

                    if (toRet.Data is APIResult)
                    {
                        APIResult newResult = toRet.Data as APIResult;

                        if (newResult.Status != System.Net.HttpStatusCode.OK)
                        {
                            _lastStatusCode = newResult.Status;
                            _lastException = new Exception("Error occured while processing request");
                        }
                    }
                }
                else
                {
                    // On a non-success response the body is parsed as an APIResult and its Status
                    // replaces the HTTP status. If parsing throws, the catch keeps the HTTP status
                    // already stored above, such as 500.
                    APIResult toRetResult = response.Content.ReadAsAsync<APIResult>().Result;
                    _lastStatusCode = toRetResult.Status;
                    _lastException = new Exception("Error occured while processing request");
                }
            }
            catch (Exception ex)
            {
                _lastException = ex;
            }

            if (LastException != null)
            {
                if (_lastStatusCode == default(HttpStatusCode))
                    _lastStatusCode = System.Net.HttpStatusCode.BadRequest;
            }
            
            toRet.Status = _lastStatusCode;
            toRet.Error = this;

            return toRet;
        }

        /// <summary>
        /// Unlike the generic overload, the success body replaces the whole result, but its own
        /// Status is overwritten with the HTTP status at the end. A caught exception is wrapped
        /// with the original as its inner exception.
        /// </summary>
        protected async Task<APIResult> ExecuteAPIPostAsync<T>(string method, T toPost, bool requireAuth = false)
        {
            ClearErrors();

            APIResult toRet = new APIResult();

            try
            {
                if (requireAuth)
                    await ValidateAuth().ConfigureAwait(false);

                HttpResponseMessage response;

                if (requireAuth)
                    response = await _authHttpClient.PostAsXmlAsync(method, toPost).ConfigureAwait(false);
                else
                    response = await _httpClient.PostAsXmlAsync(method, toPost).ConfigureAwait(false);

                _lastStatusCode = response.StatusCode;

                if (response.IsSuccessStatusCode)
                {
                    // A null deserialized body falls back to the empty result created above.
                    toRet = response.Content.ReadAsAsync<APIResult>().Result ?? toRet;
                }
                else
                {
                    APIResult toRetResult = response.Content.ReadAsAsync<APIResult>().Result;
                    _lastStatusCode = toRetResult.Status;
                    _lastException = new Exception("Error occured while processing request");
                }
            }
            catch (Exception ex)
            {
                _lastException = new Exception("Error occured while processing request", ex);
            }

            if (LastException != null)
            {
                if (_lastStatusCode == default(HttpStatusCode))
                    _lastStatusCode = System.Net.HttpStatusCode.BadRequest;
            }

            toRet.Status = _lastStatusCode;
            toRet.Error = this;

            return toRet;
        }

        /// <summary>
        /// The httpType string picks the verb through GetHttpMethod, and the request carries no
        /// body. The body's Status is compared with OK only when a body was actually returned.
        /// </summary>
        protected async Task<APIResult> ExecuteAPIAsync(string method, bool requireAuth = false, string httpType = "GET")
        {
            ClearErrors();

            APIResult toRet = new APIResult();

            try
            {
                if (requireAuth)
                    await ValidateAuth().ConfigureAwait(false);

                HttpResponseMessage response;

                if (requireAuth)
                    response = await _authHttpClient.SendAsync(new HttpRequestMessage(GetHttpMethod(httpType), method)).ConfigureAwait(false);
                else
                    response = await _httpClient.SendAsync(new HttpRequestMessage(GetHttpMethod(httpType), method)).ConfigureAwait(false);

                _lastStatusCode = response.StatusCode;

                if (response.IsSuccessStatusCode)
                {
                    APIResult body = response.Content.ReadAsAsync<APIResult>().Result;
                    toRet = body ?? toRet;

                    if (body != null && toRet.Status != System.Net.HttpStatusCode.OK)
                    {
                        _lastStatusCode = toRet.Status;
                        _lastException = new Exception("Error occured while processing request");
                    }
                }
                else
                {
                    APIResult toRetResult = response.Content.ReadAsAsync<APIResult>().Result;
                    _lastStatusCode = toRetResult.Status;
                    _lastException = new Exception("Error occured while processing request");
                }
            }
            catch (Exception ex)
            {
                _lastException = ex;
            }

            if (LastException != null)
            {
                if (_lastStatusCode == default(HttpStatusCode))
                    _lastStatusCode = System.Net.HttpStatusCode.BadRequest;
            }

            toRet.Status = _lastStatusCode;
            toRet.Error = this;

            return toRet;
        }

        /// <summary>
        /// Same flow as the non-generic overload, but the body is read as T, and the embedded
        /// status check applies only when T derives from APIResult.
        /// </summary>
        protected async Task<APIResult<T>> ExecuteAPIAsync<T>(string method, bool requireAuth = false, string httpType = "GET")
        {
            ClearErrors();

            APIResult<T> toRet = new APIResult<T>();

            try
            {
                if (requireAuth)
                    await ValidateAuth().ConfigureAwait(false);

                HttpResponseMessage response;

                if (requireAuth)
                    response = await _authHttpClient.SendAsync(new HttpRequestMessage(GetHttpMethod(httpType), method)).ConfigureAwait(false);
                else
                    response = await _httpClient.SendAsync(new HttpRequestMessage(GetHttpMethod(httpType), method)).ConfigureAwait(false);

                _lastStatusCode = response.StatusCode;

                if (response.IsSuccessStatusCode)
                {
                    toRet.Data = await response.Content.ReadAsAsync<T>().ConfigureAwait(false);

                    if (toRet.Data is APIResult)
                    {
                        APIResult newResult = toRet.Data as APIResult;

                        if (newResult.Status != System.Net.HttpStatusCode.OK)
                        {
                            _lastStatusCode = newResult.Status;
                            _lastException = new Exception("Error occured while processing request");
                        }
                    }
                }
                else
                {
                    APIResult toRetResult = response.Content.ReadAsAsync<APIResult>().Result;
                    _lastStatusCode = toRetResult.Status;
                    _lastException = new Exception("Error occured while processing request");
                }
            }
            catch (Exception ex)
            {
                _lastException = ex;
            }

            if (LastException != null)
            {
                if (_lastStatusCode == default(HttpStatusCode))
                    _lastStatusCode = System.Net.HttpStatusCode.BadRequest;
            }

            toRet.Status = _lastStatusCode;
            toRet.Error = this;

            return toRet;
        }

        /// <summary>
        /// Fills in the built-in embedded address only when baseUri is null or empty. Derived
        /// services can override this to supply their own default.
        /// </summary>
        protected virtual string BuildDefaultUriForEmbedded(string baseUri)
        {
            if (string.IsNullOrEmpty(baseUri))
                return "https://localhost:8050/PA7APIv1/";

            return baseUri;
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Adds a "SystemAuth" Authorization header built from the system token, but only when
        /// requireAuth is true.
        /// </summary>
        private void AddSystemAuthorization(HttpRequestMessage msg, bool requireAuth)
        {
            if (requireAuth)
                msg.Headers.Add("Authorization", "SystemAuth " + SystemAuthenticationHelper.GetSystemAuthenticationToken());
        }

        /// <summary>
        /// Adds an "AuthHeader" Authorization header with UserToken, but only when requireAuth is
        /// true.
        /// </summary>
        private void AddUserAuthorization(HttpRequestMessage msg, bool requireAuth)
        {
            if (requireAuth)
                msg.Headers.Add("Authorization", "AuthHeader " + UserToken);
        }

        /// <summary>
        /// The match is case-insensitive, and any unrecognized verb such as "PATCH" falls back to
        /// GET. A null string throws here, inside the callers' try blocks, so it is recorded as
        /// LastException.
        /// </summary>
        private HttpMethod GetHttpMethod(string httpMethod)
        {
            switch (httpMethod.ToUpper())
            {
                case "GET":
                    return HttpMethod.Get;
                case "PUT":
                    return HttpMethod.Put;
                case "POST":
                    return HttpMethod.Post;
                case "DELETE":
                    return HttpMethod.Delete;
                default:
                    return HttpMethod.Get;
            }
        }

        /// <summary>
        /// Cookies are disabled for unauthenticated calls, and every request asks for XML with a
        /// 100-second timeout.
        /// </summary>
        private HttpClient CreateHttpClient()
        {
            HttpClientHandler handler = new HttpClientHandler() { UseCookies = false };
            HttpClient client = new HttpClient(handler) { BaseAddress = new Uri(_baseUri) };
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
            client.Timeout = TimeSpan.FromSeconds(100);

            return client;
        }

        /// <summary>
        /// Gives the authenticated client its own CookieContainer so that session cookies persist
        /// across requests and can later be read by CacheCookies.
        /// </summary>
        private HttpClient CreateHttpClientAuth()
        {
            HttpClientHandler handler = new HttpClientHandler() { CookieContainer = new CookieContainer(), UseCookies = true };
            HttpClient client = new HttpClient(handler) { BaseAddress = new Uri(_baseUri) };
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
            client.Timeout = TimeSpan.FromSeconds(100);

            return client;
        }

        private string GetUserName(string input)
        {
            int firstSlash = input.IndexOf("\\");
            int lastSlash = input.LastIndexOf("\\");
            int firstAT = input.IndexOf("@");

            if (firstSlash >= 0)
            {
                return input.Substring(lastSlash + 1);
            }
            if (firstAT >= 0)
            {
                return input.Substring(0, firstAT);
            }

            return input;
        }

        /// <summary>
        /// Sets LastException and a user-facing message from the HTTP status, then lets the textual
        /// status in result override both.
        /// </summary>
        private async Task ValidateAuthError(HttpResponseMessage response, ValidateResult result)
        {
            _lastAuthError = null;

            switch (response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    _lastException = new Exception("Authorization failure");
                    _lastAuthError = "You do not have sufficient rights to perform this operation";
                    break;
                case HttpStatusCode.BadRequest:
                    _lastException = new Exception("Authentication Data incorrect");
                    _lastAuthError = "Authentication data submitted was incorrect, please try again";

                    // For BadRequest, any validation messages returned by the server are appended
                    // to the message, one per line, and empty ones are skipped.
                    List<ValidationError> errors = null;

                    try
                    {
                        errors = await response.Content.ReadAsAsync<List<ValidationError>>().ConfigureAwait(false);

                        if (errors != null)
                        {
                            foreach (var error in errors)
                                if (!string.IsNullOrEmpty(error.ErrorMessage))
                                    _lastAuthError += "\n" + error.ErrorMessage;
                        }
                    }
                    catch { }

                    break;
                default:
                    _lastException = new Exception("Error occured while processing request");
                    break;
            }

            // The checks are ordered and the first match wins. A status containing both
            // "multifactor" and "disabled" is reported as MFA, and the comparison ignores case.
            if (result != null)
            {
                if (string.IsNullOrEmpty(result.Status) == false)
                {
                    if (result.Status.IndexOf("multifactor", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        _lastException = new Exception("MFA Required");
                        // The auth error is set to this fixed marker string rather than to
                        // readable text.
                        _lastAuthError = "BIOIDX";
                    }
                    else if (result.Status.IndexOf("disabled", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        _lastException = new Exception("Account Disabled");
                        _lastAuthError = "Account is disabled, please contact an Administrator";
                    }
                    else if (result.Status.IndexOf("not found", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        _lastException = new Exception("Invalid Credentials");
                        _lastAuthError = "Invalid credentials submitted";
                    }
                }
            }
        }

        /// <summary>
        /// Accepts a server certificate only when SslPolicyErrors reports no problem at all. The
        /// sender, certificate and chain arguments are not inspected.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, object cert, object chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Runs once per AppDomain before first use, creating the shared cookie dictionary, its
        /// lock object and the formatter list.
        /// </summary>
        static BaseAPIService()
        {
            _httpClient = null;
            _authHttpClient = null;

            _cachedCookies = new Dictionary<string, string>();
            _cookieSync = new object();

            _JsonFormatter = new List<MediaTypeFormatter> { new XmlMediaTypeFormatter { UseXmlSerializer = true } };
        }

        /// <summary>
        /// Rebuilds the cookie cache from scratch under _cookieSync. Only the cookies named in
        /// cookieNames are copied from the authenticated client's container.
        /// </summary>
        private static void CacheCookies()
        {
            lock (_cookieSync)
            {
                _cachedCookies.Clear();

                HashSet<string> cookieNames = new HashSet<string> { "SESS", "SESS_Token", "BIDX" };
                // The cookies are looked up for the authenticated client's base address with a
                // trailing slash appended.
                IEnumerable<Cookie> responseCookies = _authHttpClient.GetCookieContainer().GetCookies(new Uri(_authHttpClient.BaseAddress + "/")).Cast<Cookie>();

                foreach (Cookie cookie in responseCookies)
                    if (cookieNames.Contains(cookie.Name))
                        _cachedCookies.Add(cookie.Name, cookie.Value);
            }
        }
        #endregion
    }
}
