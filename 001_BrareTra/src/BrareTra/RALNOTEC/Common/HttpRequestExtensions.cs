/*
 * Keeps a per-request timeout in the HttpRequestMessage property bag under the "RequestTimeout"
 * key; GetTimeout returns null when the key is absent or holds no TimeSpan.
 */
using System;
using System.Net.Http;

namespace BrareTra.RALNOTEC.Common
{
    internal static class HttpRequestExtensions
    {
        public static TimeSpan? GetTimeout(this HttpRequestMessage message)
        {
            object value;
            if (message.Properties.TryGetValue("RequestTimeout", out value) && value is TimeSpan)
            {
                return (TimeSpan)value;
            }

            return null;
        }

        public static void SetTimeout(this HttpRequestMessage message, TimeSpan timeout)
        {
            // The indexer overwrites any timeout set earlier on this message.
            message.Properties["RequestTimeout"] = timeout;
        }
    }
}
