/*
 * Stores and reads a per-request timeout in the request's Properties bag under the "Timeout" key.
 * GetTimeout returns null when that key is missing or holds anything other than a TimeSpan.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;

namespace BrareTra.RALNOTEC.Common
{
    internal static class HttpRequestMessageExtensions
    {
        public static TimeSpan? GetTimeout(this HttpRequestMessage message)
        {
            object value;
            return message.Properties.TryGetValue("Timeout", out value) && value is TimeSpan ? (TimeSpan?)value : null;
        }

        public static void SetTimeout(this HttpRequestMessage message, TimeSpan timeout)
        {
            message.Properties["Timeout"] = timeout;
        }
    }
}
