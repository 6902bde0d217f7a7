using System;
using System.Net.Http;
using System.Threading;

namespace BrareTra.RALNOTEC.Common
{
    internal abstract class PAHttpClient
    {
        /// <summary>
        /// Creates a new <see cref="HttpClient" /> instance.
        /// </summary>
        /// <param name="messageHandler">
        /// (Optional) A message handler to use in lieu of the default
        /// <see cref="PAHttpClientHandler" />.
        /// </param>
        /// <returns>A new <see cref="HttpClient" /> instance.</returns>
        public static HttpClient Create(HttpMessageHandler messageHandler = null)
        {
            if (messageHandler == null)
                messageHandler = new PAHttpClientHandler();

            // The caller's handler is always wrapped, so every request gets the per-request time
            // limit whether or not a handler was supplied.
            messageHandler = new PAHttpMessageHandler(messageHandler);

            // Requests through this client end at whichever comes first: the handler's 10-second
            // per-request limit or this 20-second client timeout, so the handler's limit normally
            // decides.
            return new HttpClient(messageHandler)
            {
                BaseAddress = new Uri(Extensions.DevicesApiBaseUrl),
                Timeout = TimeSpan.FromSeconds(20)
            };
        }

        /// <summary>
        /// Creates a new <see cref="HttpClient" /> instance.
        /// </summary>
        /// <param name="baseUrl">The base URL with scheme.</param>
        /// <param name="messageHandler">A message handler to use.</param>
        /// <returns>A new <see cref="HttpClient" /> instance.</returns>
        public static HttpClient Create(string baseUrl, HttpMessageHandler messageHandler)
        {
            // Unlike the default overload, a null handler is not replaced here and is passed
            // straight to the wrapper.
            messageHandler = new PAHttpMessageHandler(messageHandler);

            return new HttpClient(messageHandler)
            {
                BaseAddress = new Uri(baseUrl),
                Timeout = TimeSpan.FromSeconds(20)
            };
        }

        /// <summary>
        /// Creates a new <see cref="HttpClient" /> instance using
        /// <see cref="PAHttpClientHandler" />.
        /// </summary>
        /// <param name="baseUrl">The base URL with scheme.</param>
        /// <returns>A new <see cref="HttpClient" /> instance.</returns>
        public static HttpClient Create(string baseUrl)
        {
            // Same as the default overload but against the given base URL instead of the devices
            // API address.
            return Create(baseUrl, new PAHttpClientHandler());
        }
    }
}
