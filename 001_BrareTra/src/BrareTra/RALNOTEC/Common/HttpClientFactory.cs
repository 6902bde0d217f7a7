using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace BrareTra.RALNOTEC.Common
{
  /// <summary>
  /// Simple HTTP client factory.
  /// </summary>
#pragma warning disable CA1031
  internal abstract class HttpClientFactory 
  {
        #region Static Methods

        /// <summary>
        /// Create HTTP client for JSON APIs.
        /// </summary>
        /// <param name="messageHandler">HTTP message handler to override default one.</param>
        /// <returns>HTTP client for JSON APIs.</returns>
        public static HttpClient Create(HttpMessageHandler messageHandler = null)
        {
            // TimeoutHandler always wraps the handler so per-request timeouts set with SetTimeout
            // apply; a supplied handler becomes its InnerHandler and is disposed with the client.
            var httpClient = messageHandler == null
                ? new HttpClient(new TimeoutHandler { InnerHandler = new HttpClientHandler() })
                : new HttpClient(new TimeoutHandler { InnerHandler = messageHandler });

            // Clearing first leaves JSON as the only Accept type sent by default.
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));

            return httpClient;
        }

        /// <summary>
        /// Create HTTP client for JSON APIs.
        /// </summary>
        /// <param name="baseUrl">Base Url of the API</param>
        /// <param name="messageHandler">HTTP message handler to override default one.</param>
        /// <returns>HTTP client for JSON APIs</returns>
        public static HttpClient Create(string baseUrl, HttpMessageHandler messageHandler)
        {
            // A null messageHandler here falls back to a new HttpClientHandler, same as the
            // parameterless overload.
            var httpClient = Create(messageHandler);

            // new Uri throws UriFormatException on a relative or malformed baseUrl; relative
            // request paths resolve against it, so a base path needs a trailing slash to be kept.
            httpClient.BaseAddress = new Uri(baseUrl);

            return httpClient;
        }

        /// <summary>
        /// Create HTTP client for JSON APIs.
        /// </summary>
        /// <param name="baseUrl">Base Url of the API.</param>
        /// <returns>HTTP client for JSON APIs</returns>
        public static HttpClient Create(string baseUrl)
        {
            var httpClient = Create();

            httpClient.BaseAddress = new Uri(baseUrl);

            return httpClient;
        }

        #endregion
    }
#pragma warning restore CA1031
}
