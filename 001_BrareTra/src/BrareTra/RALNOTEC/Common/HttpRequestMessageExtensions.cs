using System;
using System.Net.Http;

namespace BrareTra.RALNOTEC.Common
{
  /// <summary>
  /// Simple HTTP request extension methods.
  /// </summary>
  internal static class HttpRequestMessageExtensions
  {
    #region Extension Methods

    /// <summary>
    /// Get HTTP request's timeout
    /// </summary>
    /// <param name="message">HTTP request message</param>
    /// <returns>HTTP request timeout</returns>
    public static TimeSpan? GetTimeout(this HttpRequestMessage message)
    {
      object result;
      // A missing key leaves result null, so the cast yields null rather than throwing; a value of
      // another type would throw InvalidCastException.
      message.Properties.TryGetValue("RequestTimeout", out result);

      return (TimeSpan?)result;
    }

    /// <summary>
    /// Set HTTP request's timeout
    /// </summary>
    /// <param name="message">HTTP request message</param>
    /// <param name="timeout">HTTP request timeout</param>
    public static void SetTimeout(this HttpRequestMessage message, TimeSpan timeout)
    {
      // Overwrites any earlier timeout; TimeoutHandler reads this same key.
      message.Properties["RequestTimeout"] = timeout;
    }

    #endregion
  }
}
