namespace BrareTra.RALNOTEC.GoogleIntegration
{
    /// <summary>
    /// CRs
    /// success
    /// authorization_code
    /// xmpp_jid
    /// user_email (if the proxy is w/o owner, it is a reference to user@proxy.gserviceaccount.com pseudo-account)
    /// confirmation_page_url
    /// message
    /// </summary>
    class GoogleCloudPrintRegisterPollResponse
    {

        /// <summary>
        /// Property names match the JSON field names of the register-poll response, so renaming
        /// them breaks deserialization unless a name mapping is added.
        /// </summary>
        public bool success { get; set; }
        public string authorization_code { get; set; }
        public string xmpp_jid { get; set; }
        public string user_email { get; set; }
        public string confirmation_page_url { get; set; }
        public string message { get; set; }
    }
}
