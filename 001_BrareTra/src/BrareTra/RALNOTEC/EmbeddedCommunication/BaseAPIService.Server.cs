using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// The server's clients, made on first use, and the server's configuration settings.
    /// </summary>
    public abstract partial class BaseAPIService
    {
        /// <summary>
        /// The signed-in user's token the user-authorized calls carry.
        /// </summary>
        protected string UserToken { get; set; }

        /// <summary>
        /// Makes the server's clients (the plain one and the one keeping the session's cookies) for
        /// the base URI when they are not made yet.
        /// </summary>
        protected Task ValidateAuth()
        {
            if (_httpClient == null)
                _httpClient = CreateHttpClient();
            if (_authHttpClient == null)
                _authHttpClient = CreateHttpClientAuth();
            return Task.FromResult(0);
        }

        /// <summary>
        /// The server's configuration settings (its secret); empty settings when the server does
        /// not answer them.
        /// </summary>
        protected async Task<ConfigSettings> ConfigSettingsaAsync()
        {
            var result = await ExecuteAPIAsync<ConfigSettings>("ConfigSettings", requireAuth: true).ConfigureAwait(false);
            return result.Data ?? new ConfigSettings();
        }

        /// <summary>
        /// Statuses a device answers that tell of nothing left to do (already so), not of a failure.
        /// </summary>
        protected static bool IgnoreError(HttpStatusCode statusCode)
        {
            return statusCode == HttpStatusCode.NotModified || statusCode == HttpStatusCode.Conflict;
        }

        /// <summary>
        /// The service's last error as a result's error text (null when the last call succeeded).
        /// </summary>
        public static implicit operator string(BaseAPIService service)
        {
            return service.LastAuthError ?? service.LastException?.Message;
        }
    }

    /// <summary>
    /// The server's configuration settings the embedded devices share.
    /// </summary>
    public class ConfigSettings
    {
        public string Secret { get; set; }
    }

    /// <summary>
    /// The token this server's own calls to the API are authorized with: the machine's name and
    /// the program's user, Base64.
    /// </summary>
    public static class SystemAuthenticationHelper
    {
        public static string GetSystemAuthenticationToken()
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "\\" + Environment.UserName));
        }
    }

    public static class HttpClientCookies
    {
        /// <summary>
        /// The cookies the client's handler keeps (an empty container when its handler keeps none).
        /// </summary>
        public static CookieContainer GetCookieContainer(this HttpClient client)
        {
            var handlerField = typeof(HttpMessageInvoker).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(f => typeof(HttpMessageHandler).IsAssignableFrom(f.FieldType));
            return (handlerField.GetValue(client) as HttpClientHandler)?.CookieContainer ?? new CookieContainer();
        }
    }
}
