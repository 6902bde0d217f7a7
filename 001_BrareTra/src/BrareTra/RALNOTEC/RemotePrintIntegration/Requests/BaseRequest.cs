/*
 * Wraps HttpClient to send GET, POST, PUT, DELETE and custom-verb requests to a remote service,
 * and turns response bodies into typed objects with Newtonsoft.Json, or returns them as raw bytes
 * or a stream. Callers first build a handler from the URL with GetHandler, then pass it to the
 * constructor. In every method except DeleteMultipleAsync, the serializedHeader argument is used
 * as the request URI. Several methods set the process-wide ServicePointManager.SecurityProtocol to
 * TLS 1.2, which affects every connection in the process.
 */
namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    using System;
    using System.Net;
    using System.Threading.Tasks;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.IO;
    using Newtonsoft.Json;
    using NLog;
    using RALNOTEC.Common;
    using Models;

  
    public class BaseRequest : HttpClient
    {
        /// <summary>
        /// Only DeleteMultipleAsync reads this; the other methods take their address from their
        /// argument.
        /// </summary>
        private string Endpoint { get; set; }
        private static ILogger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Each constructor call overwrites this static field, so it holds the most recently
        /// created instance.
        /// </summary>
        private static BaseRequest _remoteApiBaseRequest;



        public BaseRequest(string endpoint, HttpMessageHandler handler)
            : base(handler)
        {
            // The destination where the requests are sent to 
            this.Endpoint = endpoint;
            _remoteApiBaseRequest = this;
        }

        public static HttpMessageHandler GetHandler(string url)
        {
            // some options that need to be setup for the HttpClient

            // 1) First we need to find out if the endpoint is HTTP or HTTPS
            HttpMessageHandler handler;
            if (url.StartsWith("https"))
            {
                handler = new HttpClientHandler();
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }
            else
            {
                handler = new HttpClientHandler();
            }

            return handler;
        }

        /// <summary>
        /// Any verb string, e.g. "PATCH", becomes an HttpMethod. The body is deserialized whatever
        /// the status code, so error bodies are parsed as T too.
        /// </summary>
        public async Task<T> CustomAsync<T>(string method, string serializedHeader)
        {
            var payload = string.Empty;
            var response = this.SendAsync(new HttpRequestMessage(new HttpMethod(method), serializedHeader));
            if (response != null)
            {
                payload = await (await response).Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<T>(payload);
            }
            return default(T);
        }

        public async Task<T> GetAsync<T>(string serializedHeader)
        {
            var payload = string.Empty;
            // No type argument can be inferred for the generic overload, so this binds to
            // HttpClient.GetAsync(string) rather than calling itself.
            var response = this.GetAsync(serializedHeader);

            if (response != null)
            {
                payload = await (await response).Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<T>(payload);
            }
            return default(T);
        }

        public async Task<byte[]> GetPayloadAsync(string serializedHeader)
        {
            var response = this.GetAsync(serializedHeader);
            if (response != null)
            {
                var result = await response;
                // Any status other than 200, e.g. 404, yields null, so callers must check the
                // result.
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    return await result.Content.ReadAsByteArrayAsync();
                }
            }
            return null;
        }

        public async Task<Stream> GetStreamAsync(string serializedHeader)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var response = this.GetAsync(serializedHeader);
            if (response != null)
            {
                // Unlike GetPayloadAsync, the status is not checked, so an error response's body
                // stream is returned as it is.
                return await (await response).Content.ReadAsStreamAsync();
            }
            return null;
        }


        public async Task<ApiResponse<T>> PostAsync<T>(string serializedHeader, StringContent content)
        {
            // Content type is empty, Headers can be added - use StringContent isteand if you want to setup the header
            var response = this.PostAsync(serializedHeader, content);
            if (response != null)
            {
                var data = await (await response).Content.ReadAsStringAsync();


                // The body is expected in the ApiResponse envelope, whatever the status code.
                var model = JsonConvert.DeserializeObject<ApiResponse<T>>(data);
                return model;
            }
            return null;
        }

        public async Task<T> PostAsync<T>(string serializedHeader, ByteArrayContent content)
        {
            // set the content type
            content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            var response = this.PostAsync(serializedHeader, content);
            if (response != null)
            {
                var data = Task.FromResult(await (await response).Content.ReadAsStringAsync());
                return JsonConvert.DeserializeObject<T>(data.Result);
            }
            return default(T);
        }

        public async Task<bool> PutAsync(string serializedHeader, StringContent content)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Content type is empty, Headers can be added
            var response = base.PutAsync(serializedHeader, content);
            if (response != null)
            {
                await response;
                return true;
            }
            return false;
        }

        public async Task<ApiResponse<string[]>> DeleteAsync(string serializedHeader)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // This method has the same signature as HttpClient.DeleteAsync(string) and hides it,
            // so base is needed to avoid recursion.
            var response = base.DeleteAsync(serializedHeader);
            if (response != null)
            {
                var data = Task.FromResult(await (await response).Content.ReadAsStringAsync());
                return JsonConvert.DeserializeObject<ApiResponse<string[]>>(data.Result);
            }
            return null;
        }

        public async Task<ApiResponse<string[]>> DeleteMultipleAsync(string serializedHeader, StringContent body)
        {
            // A DELETE with a body can't be sent through DeleteAsync, so the message is built by
            // hand. The URI comes from Endpoint, and the argument goes into the single sign-on
            // header. If Endpoint is not an absolute URI, new Uri throws.
            var response = this.SendAsync(new HttpRequestMessage
            {
                Method = HttpMethod.Delete,
                RequestUri = new Uri(this.Endpoint),
                Headers = { { PAConstants.SsoRequestHeaderName, serializedHeader } },
                Content = body
            });

            if (response != null)
            {
                var result = await response;
                // Only a 200 response is parsed; any other status returns null.
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    var data = Task.FromResult(await result.Content.ReadAsStringAsync());
                    return JsonConvert.DeserializeObject<ApiResponse<string[]>>(data.Result);
                }
            }
            return null;
        }
    }
}
