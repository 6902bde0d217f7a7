using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    /// <summary>
    /// The Google Cloud Print interface the wrapper calls: its base URL (app setting
    /// GoogleCloudPrintUrl) and the command of each call.
    /// </summary>
    internal static class GoogleCPEndpoints
    {
        public static string Base
        {
            get { return ConfigurationManager.AppSettings["GoogleCloudPrintUrl"]; }
        }

        public static class Commands
        {
            public const string Register = "register";
            public const string Update = "update";
            public const string Delete = "delete";
            public const string List = "list";
            public const string FetchJobs = "fetch";
            public const string JobTicket = "ticket";
            public const string DeleteJob = "deletejob";
            public const string Control = "control";
            public const string UserInfo = "userinfo";
            public const string AcceptAutomaticInvite = "processinvite";
        }
    }

    /// <summary>
    /// The OAuth client the wrapper signs in as: Google's OAuth URL (app setting GoogleOAuthUrl),
    /// the cloud print scope, the redirect of an installed application, and the client's
    /// credentials (GoogleCredentials).
    /// </summary>
    internal static class LicenseService
    {
        public static string GOOGLE_OAUTH_URL
        {
            get { return ConfigurationManager.AppSettings["GoogleOAuthUrl"]; }
        }

        public const string GOOGLE_CLOUDPRINT_SCOPE = "https://www.googleapis.com/auth/cloudprint";
        public const string GOOGLE_OAUTH_AUTH_REDIRECT_URI = "urn:ietf:wg:oauth:2.0:oob";

        public static string GOOGLE_CLIENT_ID
        {
            get { return new GoogleCredentials().ClientId; }
        }

        public static string GOOGLE_CLIENT_SECRET
        {
            get { return new GoogleCredentials().ClientSecret; }
        }
    }

    /// <summary>
    /// The wrapper's HTTP helpers: the seconds added to a client's timeout, a query string to fill,
    /// and whether a reply is JSON.
    /// </summary>
    internal static class HttpUtility
    {
        public const int TIMEOUT = 30;

        public static NameValueCollection ParseQueryString(string query)
        {
            return System.Web.HttpUtility.ParseQueryString(query);
        }

        public static bool IsValidJsonResponse(HttpResponseMessage response)
        {
            var mediaType = response.Content?.Headers.ContentType?.MediaType;
            return mediaType != null && mediaType.EndsWith("json", StringComparison.OrdinalIgnoreCase);
        }
    }

    internal static class GoogleIntegrationExtensions
    {
        /// <summary>
        /// The exception's message and those of its inner exceptions.
        /// </summary>
        public static string Error(this Exception ex)
        {
            var messages = new List<string>();
            for (var e = ex; e != null; e = e.InnerException)
                messages.Add(e.Message);
            return string.Join(" ", messages);
        }

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static long ToUnixTime(this DateTime value)
        {
            return new DateTimeOffset(value).ToUnixTimeSeconds();
        }
    }

    internal partial class GoogleApiWrapper
    {
        /// <summary>
        /// The cached client of each interface: the OAuth token calls and the cloud print calls.
        /// </summary>
        public static class EndPointType
        {
            public const string Auth = "Auth";
            public const string CloudPrint = "CloudPrint";
        }

        /// <summary>
        /// This print service's proxy id at the cloud (the machine's name).
        /// </summary>
        private string Proxy
        {
            get { return _proxy ?? Environment.MachineName; }
        }

        // The forms GoogleAPIService calls the cloud in.
        public Task<GoogleCloudPrintRegisterResponse> RegisterQueueAsync(string authToken, MobileQueue queue)
        {
            return RegisterQueueAsync(authToken, Proxy, queue.PrinterSpoolName, Capabilities(queue));
        }

        public Task<GoogleCloudPrintSimpleResponse> UpdateQueueRegistrationAsync(MobileQueue queue, string authToken)
        {
            return UpdateQueueAsync(authToken, queue.GoogleCloudPrinterId, Proxy, queue.PrinterSpoolName, Capabilities(queue));
        }

        public Task<GoogleCloudPrintListResponse> ListPrintersAsync(string authToken)
        {
            return ListQueuesAsync(authToken, Proxy);
        }

        public Task<GoogleCloudPrintSimpleResponse> DeletePrinterAsync(string printerId, string authToken)
        {
            return UnregisterQueueAsync(authToken, printerId);
        }

        public Task<GoogleTokenResponse> ExchangeKeyOrRefreshTokenAsync(GoogleSettings settings, string authorizationCode)
        {
            return TokenFromAuthCodeAsync(authorizationCode);
        }

        public Task<List<GoogleCloudPrintJob>> GetPrintJobsAsync(string printerId, string authToken)
        {
            return FetchJobsAsync(authToken, printerId);
        }

        public Task<GoogleCloudPrintJobTicket> GetPrintJobTicketAsync(GoogleSettings settings, string authToken, string jobId)
        {
            return GetJobTicketAsync(authToken, jobId);
        }

        public Task<bool> DeletePrintJobAsync(string jobId, string authToken)
        {
            return DeleteJobAsync(authToken, jobId);
        }

        /// <summary>
        /// The queue's colour and duplex as a cloud device description.
        /// </summary>
        private static string Capabilities(MobileQueue queue)
        {
            var color = queue.ColorCapable
                ? new[] { new GoogleCpColorOption { type = "STANDARD_COLOR" }, new GoogleCpColorOption { type = "STANDARD_MONOCHROME" } }
                : new[] { new GoogleCpColorOption { type = "STANDARD_MONOCHROME" } };
            var duplex = queue.DuplexCapable
                ? new[] { new GoogleCpDuplexOption { type = "NO_DUPLEX" }, new GoogleCpDuplexOption { type = "LONG_EDGE" } }
                : new[] { new GoogleCpDuplexOption { type = "NO_DUPLEX" } };
            return JsonConvert.SerializeObject(new
            {
                version = "1.0",
                printer = new { color = new { option = color }, duplex = new { option = duplex } }
            });
        }
    }
}
