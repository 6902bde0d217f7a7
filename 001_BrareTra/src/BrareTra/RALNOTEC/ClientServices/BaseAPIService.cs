using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Base of the client-side web API classes. Requests go as JSON to the client web API at the
    /// base address the factory hands in; the server's routes lie under printapi/. A token set by
    /// one of the Authorize calls is sent as a bearer Authorization header.
    /// </summary>
    public abstract class BaseAPIService : IWebApiService
    {
        protected readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Base address of the server's routes, ending in "printapi/".
        /// </summary>
        protected string API_SERVICE_URL;

        private readonly Uri _baseUri;
        private string _token;
        private Exception _lastException;
        private HttpStatusCode _lastStatus;
        private string _lastAuthError;

        protected BaseAPIService(string uri)
        {
            // no address (a server without services): the client has nothing to call
            if (string.IsNullOrEmpty(uri))
                return;
            _baseUri = new Uri(uri.EndsWith("/") ? uri : uri + "/");
            API_SERVICE_URL = _baseUri.AbsoluteUri + "printapi/";
        }

        /// <summary>How long a call may take (null: HttpClient's own limit).</summary>
        public TimeSpan? Timeout { get; set; }

        public Exception LastException { get { return _lastException; } }
        public HttpStatusCode LastStatus { get { return _lastStatus; } }
        public string LastAuthError { get { return _lastAuthError; } }
        public string Token { get { return _token; } }

        public Task<bool> AuthorizeAsync(string token = "", string authCookieName = "")
        {
            _token = string.IsNullOrEmpty(token) ? null : token;
            return Task.FromResult(_token != null);
        }

        /// <summary>
        /// Asks the server's token endpoint for a token with the user's credentials.
        /// </summary>
        public Task<bool> AuthorizeAsync(PAAuthenticationOption authentType, string userName, string password, bool cardEncoded = false)
        {
            return RequestTokenAsync(new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "username", userName },
                { "password", password },
                { "auth_type", ((int)authentType).ToString() },
                { "card_encoded", cardEncoded.ToString() }
            });
        }

        /// <summary>
        /// Asks for a token as the calling server (its id is the client id).
        /// </summary>
        public Task<bool> AuthorizeServerAsync(Guid callingServer, int impersonateUserId = 0)
        {
            return RequestTokenAsync(new Dictionary<string, string>
            {
                { "grant_type", "client_credentials" },
                { "client_id", callingServer.ToString() },
                { "impersonate_user_id", impersonateUserId.ToString() }
            });
        }

        /// <summary>
        /// The session of the user at a release station is the token the service was authorized with.
        /// </summary>
        protected string GetReleaseSession()
        {
            return _token;
        }

        protected Task<APIResult<T>> GetFromUrlAsync<T>(Uri url, string session = null)
        {
            return SendForResultAsync<T>(new HttpRequestMessage(HttpMethod.Get, url), session);
        }

        protected Task<APIResult<T>> PostToUrlAsync<T, Y>(Uri url, Y toPost, string session = null)
        {
            return SendForResultAsync<T>(new HttpRequestMessage(HttpMethod.Post, url) { Content = ToJson(toPost) }, session);
        }

        protected Task<APIResult<T>> PutToUrlAsync<T, Y>(Uri url, Y toPut, string session = null)
        {
            return SendForResultAsync<T>(new HttpRequestMessage(HttpMethod.Put, url) { Content = ToJson(toPut) }, session);
        }

        protected async Task<APIResult> PostToUrlAsync<Y>(Uri url, Y toPost, string session = null)
        {
            return await SendForResultAsync<object>(new HttpRequestMessage(HttpMethod.Post, url) { Content = ToJson(toPost) }, session).ConfigureAwait(false);
        }

        protected async Task<APIResult> PutToUrlAsync(Uri url, string session = null)
        {
            return await SendForResultAsync<object>(new HttpRequestMessage(HttpMethod.Put, url), session).ConfigureAwait(false);
        }

        protected async Task<APIResult> DeleteFromUrlAsync(string url, string session = null)
        {
            return await SendForResultAsync<object>(new HttpRequestMessage(HttpMethod.Delete, url), session).ConfigureAwait(false);
        }

        /// <summary>
        /// Copies the body of a GET into destination.
        /// </summary>
        protected async Task<APIResult> DownloadStreamFromUrlAsync(Uri url, string session, Stream destination)
        {
            var result = new APIResult();
            try
            {
                using (var client = CreateClient(session))
                using (var response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    _lastStatus = result.HttpStatus = response.StatusCode;
                    if (!response.IsSuccessStatusCode)
                        result.ErrorMessage = response.ReasonPhrase;
                    else
                        await response.Content.CopyToAsync(destination).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                Fail(result, ex);
            }
            return result;
        }

        /// <summary>
        /// Sends a request to a path under printapi/; the result holds the body as text.
        /// </summary>
        protected async Task<APIResult<string>> SendAsync(HttpRequestMessage request)
        {
            var result = new APIResult<string>();
            if (!request.RequestUri.IsAbsoluteUri)
                request.RequestUri = new Uri(API_SERVICE_URL + request.RequestUri.OriginalString);
            try
            {
                using (var client = CreateClient(_token))
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    _lastStatus = result.HttpStatus = response.StatusCode;
                    result.Data = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        result.ErrorMessage = response.ReasonPhrase;
                }
            }
            catch (Exception ex)
            {
                Fail(result, ex);
            }
            return result;
        }

        private async Task<APIResult<T>> SendForResultAsync<T>(HttpRequestMessage request, string session)
        {
            var result = new APIResult<T>();
            try
            {
                using (var client = CreateClient(session ?? _token))
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    _lastStatus = result.HttpStatus = response.StatusCode;
                    string body = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        result.ErrorMessage = string.IsNullOrEmpty(body) ? response.ReasonPhrase : body;
                    else if (!string.IsNullOrEmpty(body))
                        result.Data = JsonConvert.DeserializeObject<T>(body);
                }
            }
            catch (Exception ex)
            {
                Fail(result, ex);
            }
            return result;
        }

        private async Task<bool> RequestTokenAsync(Dictionary<string, string> form)
        {
            _lastAuthError = null;
            try
            {
                using (var client = CreateClient(null))
                using (var response = await client.PostAsync(new Uri(_baseUri, "token"), new FormUrlEncodedContent(form)).ConfigureAwait(false))
                {
                    _lastStatus = response.StatusCode;
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        _lastAuthError = body;
                        return false;
                    }
                    _token = (string)Newtonsoft.Json.Linq.JObject.Parse(body)["access_token"];
                    return _token != null;
                }
            }
            catch (Exception ex)
            {
                _lastException = ex;
                _lastAuthError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The method a call is sent with when its client names no other.
        /// </summary>
        protected readonly HttpMethod default_method = HttpMethod.Get;

        /// <summary>
        /// A call without parameters.
        /// </summary>
        protected readonly Dictionary<string, object> default_params = new Dictionary<string, object>();

        /// <summary>
        /// A client for the server's own routes: paths relative to the address the service was made
        /// with (not under printapi/), sent with the service's token.
        /// </summary>
        protected ApiClient _getClient()
        {
            return new ApiClient(CreateClient(_token));
        }

        /// <summary>
        /// Sends one call: a GET's parameters go in the query string (values that are no text or
        /// number as JSON), another method's as a JSON body. The answer is read as T; when the
        /// call fails, T (an APIResult) carries the status and the error.
        /// </summary>
        protected class ApiClient : IDisposable
        {
            private readonly HttpClient _client;

            public ApiClient(HttpClient client)
            {
                _client = client;
            }

            public async Task<T> ExecuteAsync<T>(string path, HttpMethod method, IDictionary<string, object> parameters) where T : new()
            {
                HttpRequestMessage request;
                if (method == HttpMethod.Get)
                {
                    var query = string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(
                        p.Value == null ? "" : p.Value is string || p.Value.GetType().IsPrimitive ? Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture) : JsonConvert.SerializeObject(p.Value))));
                    request = new HttpRequestMessage(method, query.Length == 0 ? path : path + "?" + query);
                }
                else
                {
                    request = new HttpRequestMessage(method, path) { Content = ToJson(parameters) };
                }
                HttpStatusCode status = HttpStatusCode.BadRequest;
                string error;
                try
                {
                    using (var response = await _client.SendAsync(request).ConfigureAwait(false))
                    {
                        status = response.StatusCode;
                        string body = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (response.IsSuccessStatusCode)
                            return string.IsNullOrEmpty(body) ? new T() : JsonConvert.DeserializeObject<T>(body);
                        error = string.IsNullOrEmpty(body) ? response.ReasonPhrase : body;
                    }
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
                var failed = new T();
                var result = failed as APIResult;
                if (result != null)
                {
                    result.HttpStatus = status;
                    result.ErrorMessage = error;
                }
                return failed;
            }

            public void Dispose()
            {
                _client.Dispose();
            }
        }

        private HttpClient CreateClient(string token)
        {
            var client = new HttpClient { BaseAddress = _baseUri };
            if (Timeout.HasValue)
                client.Timeout = Timeout.Value;
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            if (!string.IsNullOrEmpty(token))
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return client;
        }

        private static HttpContent ToJson(object value)
        {
            return new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
        }

        private void Fail(APIResult result, Exception ex)
        {
            _lastException = ex;
            logger.Error(ex, "Web API call failed");
            if (result.HttpStatus == 0)
                _lastStatus = result.HttpStatus = HttpStatusCode.BadRequest;
            result.ErrorMessage = ex.Message;
        }
    }
}
