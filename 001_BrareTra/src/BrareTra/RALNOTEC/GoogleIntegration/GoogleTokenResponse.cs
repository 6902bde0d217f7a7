namespace BrareTra.RALNOTEC.GoogleIntegration {
    /// <summary>
    /// Represents a token retrieved during the exchange.
    /// </summary>
    internal class GoogleTokenResponse {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public string expires_in { get; set; }
        public string token_type { get; set; }
    }
}
