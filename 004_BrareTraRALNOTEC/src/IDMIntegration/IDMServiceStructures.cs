/*
 * Defines the result and payload shapes used by the integration web API calls. APIResult keeps
 * only the HTTP status, and Success, NotFound and Message are all computed from it on each read.
 * APIResult<T> adds a typed Data payload, and RegisterResult extends RegisterInfo with the
 * integration token returned by registration.
 */
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    /// <summary>
    /// Basic result container for most API calls.
    /// </summary>
    internal class APIResult
    {
        [JsonIgnore]
        private System.Net.HttpStatusCode _httpStatus;

        /// <summary>
        /// False indicates the HttpStatusCode was NOT OK.
        /// </summary>
        [JsonIgnore]
        public bool Success
        {
            // Only exactly 200 counts as success, so other 2xx codes such as 201 or 204 give
            // false.
            get { return this._httpStatus == System.Net.HttpStatusCode.OK; }
        }

        [JsonIgnore]
        public bool NotFound
        {
            get { return this._httpStatus == System.Net.HttpStatusCode.NotFound; }
        }

        [JsonIgnore]
        public System.Net.HttpStatusCode HttpStatus
        {
            get { return this._httpStatus; }
            internal set { this._httpStatus = value; }
        }

        [JsonIgnore]
        public string Message
        {
            // Returns the enum name, such as NotFound for 404, rather than any text the server
            // sent; a code with no enum name comes back as its number.
            get { return this._httpStatus.ToString(); }
        }
    }

    internal class APIResult<T> : APIResult
    {
        [JsonIgnore]
        private T _Data;

        /// <summary>
        /// Unlike every member of the base class, Data carries no JsonIgnore, so it is the one
        /// result member Newtonsoft.Json serializes.
        /// </summary>
        public T Data
        {
            get { return this._Data; }
            set { this._Data = value; }
        }
    }

    internal class RegisterInfo
    {
        private string _dealerName;
        private string _customerName;
        private string _siteName;

        public string DealerName
        {
            get { return this._dealerName; }
            set { this._dealerName = value; }
        }

        public string CustomerName
        {
            get { return this._customerName; }
            set { this._customerName = value; }
        }

        public string SiteName
        {
            get { return this._siteName; }
            set { this._siteName = value; }
        }
    }

    internal class RegisterRequest
    {
        private string _account;
        private string _password;
        private string _siteActivationKey;
        private string _location;

        public string AccountName
        {
            get { return this._account; }
            set { this._account = value; }
        }

        public string Password
        {
            get { return this._password; }
            set { this._password = value; }
        }

        public string SiteActivationKey
        {
            get { return this._siteActivationKey; }
            set { this._siteActivationKey = value; }
        }

        public string Location
        {
            get { return this._location; }
            set { this._location = value; }
        }
    }

    /// <summary>
    /// A registration response carries the same dealer, customer and site names as the info call,
    /// plus the token.
    /// </summary>
    internal class RegisterResult : RegisterInfo
    {
        private string _integrationToken;
        public string IntegrationToken
        {
            get { return this._integrationToken; }
            set { this._integrationToken = value; }
        }
    }
}
