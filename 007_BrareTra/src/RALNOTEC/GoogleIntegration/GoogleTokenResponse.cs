/*
 * Holds the fields of a Google OAuth token response, each a string that defaults to null.
 */
namespace BrareTra.RALNOTEC.GoogleIntegration
{
    class GoogleTokenResponse
    {
        public string access_token { get; set; } = null;
        public string refresh_token { get; set; } = null;
        public string expires_in { get; set; } = null;
        public string token_type { get; set; } = null;
    }
}
