namespace BrareTra.RALNOTEC.GoogleIntegration {
    /// <summary>
    /// Represents a token retrieved during the exchange.
    /// </summary>
    internal class GoogleTokenResponse {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public string expires_in { get; set; }
        public string token_type { get; set; }

        /// <summary>
        /// A JSON reply succeeded unless it says otherwise and holds an access token.
        /// </summary>
        public bool success { get; set; } = true;
        public string message { get; set; }
        public bool Success { get { return success && !string.IsNullOrEmpty(access_token); } }
        public string AccessToken { get { return access_token; } }
        public string RefreshToken { get { return refresh_token; } }
    }
}
