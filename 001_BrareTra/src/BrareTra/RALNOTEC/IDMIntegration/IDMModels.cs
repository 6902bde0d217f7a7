/*
 * Describes API call results and the payloads sent and received by the registration and info
 * calls.
 */
using System.Net;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    /// <summary>
    /// Success holds only for 200 and NotFound only for 404, so a 201 counts as failure; an unset
    /// status is 0, giving Success false and Message "StatusCode: 0", while 200 gives "StatusCode:
    /// OK".
    /// </summary>
    internal class APIResult
    {
        public bool Success => HttpStatus == HttpStatusCode.OK;
        public bool NotFound => HttpStatus == HttpStatusCode.NotFound;
        public HttpStatusCode HttpStatus { get; internal set; }
        public string Message => $"StatusCode: {HttpStatus}";
    }

    internal class APIResult<T> : APIResult
    {
        public T Data { get; set; }
    }

    internal class RegisterInfo
    {
        public string DealerName { get; set; }
        public string CustomerName { get; set; }
        public string SiteName { get; set; }
    }

    internal class RegisterRequest
    {
        public string AccountName { get; set; }
        public string Password { get; set; }
        public string SiteActivationKey { get; set; }
        public string Location { get; set; }
    }

    internal class RegisterResult : RegisterInfo
    {
        public string IntegrationToken { get; set; }
    }
}
