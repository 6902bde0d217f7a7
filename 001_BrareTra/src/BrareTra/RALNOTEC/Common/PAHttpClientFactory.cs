using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Provides a factory that can be used to create <see cref="HttpClient"/> instances.
    /// </summary>
    internal abstract class PAHttpClientFactory
    {
        /// <summary>
        /// Creates a new instance of the <see cref="HttpClient"/>.
        /// </summary>
        /// <param name="messageHandler">
        /// Optional. If supplied, uses the supplied <see cref="HttpMessageHandler"/> for all the 
        /// <see cref="HttpResponseMessage"/>s returned from the underlying http client instance.
        /// </param>
        /// <returns>
        /// The new instance.
        /// </returns>
        public static HttpClient Create(HttpMessageHandler messageHandler = null)
        {
            // Without a handler the client builds its own default handler; with one, every request
            // goes through the supplied handler.
            return messageHandler == null ?
                 new HttpClient()
                :
                 new HttpClient(messageHandler);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="HttpClient"/>.
        /// </summary>
        /// <param name="baseUrl">
        /// Basic URL to call endpoints from.
        /// </param>
        /// <param name="messageHandler">
        /// The message handler to use when retrieving http responses from the api.
        /// </param>
        /// <returns>
        /// The new instance.
        /// </returns>
        public static HttpClient Create(string baseUrl, HttpMessageHandler messageHandler)
        {
            // The base address makes relative paths such as "api/SpoolPrinter/GetPrinters" resolve
            // against it, so it normally ends with a slash; otherwise its last path segment is
            // replaced.
            HttpClient client = new HttpClient(messageHandler)
            {
                BaseAddress = new Uri(baseUrl)
            };
            return client;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="HttpClient"/>.
        /// </summary>
        /// <param name="baseUrl">
        /// Basic URL to call endpoints from.
        /// </param>
        /// <returns>
        /// The new instance.
        /// </returns>
        public static HttpClient Create(string baseUrl)
        {
            HttpClient client = new HttpClient();
            // new Uri throws for a null or relative URL, so the base URL must be absolute.
            client.BaseAddress = new Uri(baseUrl);
            return client;
        }
    }
}
