using System;


namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Settings settings.
    /// </summary>
    public class GoogleSettings : SettingsBlob<GoogleSettings>
    {
        /// <summary>
        /// Gets the Permanent ID that identifies this print service to our applications
        /// See http://code.google.com/apis/cloudprint/docs/registerGcpServices.html#RegisterPrinter
        /// </summary>
        /// <value>The proxy id.</value>
        private string proxyid;
        /// <summary>
        /// The user authentication token.
        /// </summary>
        /// <value>The authentication token.</value>
        private GoogleSettingsToken userToken;
        /// <summary>
        /// The robot authentication token.
        /// </summary>
        /// <value>The authentication token.</value>
        private GoogleSettingsToken robotToken;
        /// <summary>
        /// Specifies our xmpp jabber id used to receive requests for
        /// the google cloud print system.
        /// </summary>
        /// <value>Our xmpp jabber id.</value>
        private string xmppjabberid;
        /// <summary>
        /// Specifies whether we are configured to automatically
        /// register new cloud printers.
        /// </summary>
        /// <value>If we are configured to automatically register printers.</value>
        private bool selfRegistrationOn;
        /// <summary>
        /// Specifies whether or not to delete the job history from Google when doing cleanup
        /// or whether we retain a log of what was printed and left it as a complete history of print.
        /// It is recommended, especially in large deployments, to allow Google to delete the job
        /// history since there is little use for us to store and process this information ourselves.
        /// </summary>
        /// <value>If we are deleting job history from Google.</value>
        private bool deleteJobHistory;
        /// <summary>
        /// Gets or sets a value indicating whether the integration is enabled
        /// </summary>
        /// <value><c>true</c> if integration is enabled; otherwise, <c>false</c>.</value>
        public bool IntegrationEnabled { get; set; }
        /// <summary>
        /// Whether the integration is enabled (IntegrationEnabled).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public bool Enabled { get { return IntegrationEnabled; } }
        /// <summary>
        /// Only the proxy id is cleared; tokens, jabber id and other options stay as they are.
        /// </summary>
        public void ClearRegistration()
        {
            proxyid = null;
        }
        /// <summary>
        /// Gets or sets the Permanent ID that identifies this print service to our applications
        /// See http://code.google.com/apis/cloudprint/docs/registerGcpServices.html#RegisterPrinter
        /// </summary>
        /// <value>The proxy id.</value>
        public string ProxyId { get { return proxyid; } set { proxyid = value; } }
        /// <summary>
        /// Gets or sets the user AccessToken.
        /// </summary>
        /// <value>The User->AccessToken.</value>
        public GoogleSettingsToken UserToken { get { return userToken; } set { userToken = value; } }
        /// <summary>
        /// Gets or sets the robot our RefreshToken.
        /// </summary>
        /// <value>The Robot->AccessToken.</value>
        public GoogleSettingsToken RobotToken { get { return robotToken; } set { robotToken = value; } }
        /// <summary>
        /// Specifies our xmpp jabber id used to receive requests for
        /// the google cloud print system.
        /// </summary>
        /// <value>Our xmpp jabber id.</value>
        public string XMPPJabberId { get { return xmppjabberid; } set { xmppjabberid = value; } }
        /// <summary>
        /// Specifies whether we are configured to automatically
        /// register new cloud printers.
        /// </summary>
        /// <value>If we are configured to automatically register printers.</value>
        public bool SelfRegistrationOn { get { return selfRegistrationOn; } set { selfRegistrationOn = value; } }
        /// <summary>
        /// Specifies whether or not to delete the job history from Google when doing cleanup
        /// or whether we retain a log of what was printed and left it as a complete history of print.
        /// It is recommended, especially in large deployments, to allow Google to delete the job
        /// history since there is little use for us to store and process this information ourselves.
        /// </summary>
        /// <value>If we are deleting job history from Google.</value>
        public bool DeleteJobHistory { get { return deleteJobHistory; } set { deleteJobHistory = value; } }
        /// <summary>
        /// Specifies the specific Google Gmail email account we authenticated with.
        /// This can be used to confirm that we are performing the right actions.
        /// </summary>
        public string AuthUserEmail { get; set; }

        /// <summary>
        /// The OAuth client this print service signs in to Google Cloud Print as.
        /// </summary>
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }

    /// <summary>
    /// Represents an AuthToken object used for Google to authenticate
    /// cloud print users as well as robots.
    /// </summary>
    public class GoogleSettingsToken
    {
        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>The token.</value>
        public string AuthToken { get; set; }

        /// <summary>
        /// Gets or sets the refresh token.
        /// </summary>
        /// <value>The refresh token.</value>
        public string RefreshToken { get; set; }

        /// <summary>
        /// Gets or sets the token expiration date
        /// </summary>
        /// <value>The token expiration date.</value>
        public DateTime AuthTokenExpires { get; set; }

        /// <summary>
        /// One stored token (ISettingsService.GetGoogleSettingsTokenAsync) and its type.
        /// </summary>
        public string Token { get; set; }
        public PAGoogleTokenType TokenType { get; set; }

        /// <summary>
        /// Checks to see if we have a valid cloud print system GoogleSettingsToken.
        /// </summary>
        /// <returns><c>true</c>, if the token is valid, <c>false</c> otherwise.</returns>
        public bool IsValid()
        {
            // Only checks that both strings are non-null. An empty string counts as present, and
            // the expiry time is not checked, so a valid token can still be expired.
            return !(AuthToken == null || RefreshToken == null);
        }
        /// <summary>
        /// Checks if the current AuthToken has expired.
        /// </summary>
        /// <returns><c>true</c>, if the AuthToken has expired, <c>false</c> otherwise.</returns>
        public bool IsAuthTokenExpired()
        {
            // Compares against local time, so the expiry stored by SetExpiration must also be
            // local time. An expiry equal to now is not yet expired. An unset expiry is
            // DateTime.MinValue, so a token that never had an expiry set counts as expired.
            if (DateTime.Compare(AuthTokenExpires, DateTime.Now) < 0)
                return true;
            return false;
        }

        /// <summary>
        /// Sets the expiration date given the seconds from this moment.
        /// </summary>
        /// <param name="seconds">Seconds.</param>
        public void SetExpiration(string seconds)
        {

            // The expiry is based on the current local time, which matches the clock
            // IsAuthTokenExpired compares with.
            this.AuthTokenExpires = DateTime.Now;
            // The seconds arrive as text and are parsed here. For example "3600" sets the expiry
            // one hour from now. Text that is not a number throws FormatException, and null
            // converts to 0, which makes the expiry now. A value too large for the date range
            // throws ArgumentOutOfRangeException, in which case the expiry is left at the current
            // time set on the line above.
            this.AuthTokenExpires = this.AuthTokenExpires.AddSeconds(Convert.ToInt64(seconds));
        }
    }
}
