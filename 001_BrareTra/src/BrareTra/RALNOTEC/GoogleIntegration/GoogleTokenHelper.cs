using System;
using BrareTra.RALNOTEC.Models;
using System.Net.Http;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.GoogleIntegration;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.GoogleIntegration {
    /// <summary>
    /// Helper class for retrieving and refreshing tokens
    /// </summary>
    internal partial class GoogleTokenHelper {
        /// <summary>
        /// currentToken is not used: this always requests a new token for the given type without a
        /// forced refresh.
        /// </summary>
        public static async Task<GoogleSettingsToken> GetAuthTokenAsync(GoogleSettingsToken currentToken, ISettingsService settingsService, PAGoogleTokenType tokenType = PAGoogleTokenType.RobotAccount) {
            return await GetAuthTokenAsync(tokenType, settingsService).ConfigureAwait(false);
        }

        /// <summary>
        /// Exchanges for Google.  This method is called when a refresh token is missing or needs authentication.  This is pretty much only done once.
        /// </summary>
        /// <returns></returns>
        public static async Task<GoogleSettingsToken> GetAuthTokenAsync(PAGoogleTokenType tokenType, ISettingsService settingsService, GoogleSettings settings = null, bool forceRefresh = false) {

            // forceRefresh goes straight to the refresh call; tokenType, settingsService and
            // settings are not used here.
            GoogleTokenResponse authToken = await RefreshAuthTokenAsync(forceRefresh).ConfigureAwait(false);

            GoogleSettingsToken settingsToken = new GoogleSettingsToken();
            settingsToken.AccessToken = authToken.access_token;
            settingsToken.RefreshToken = authToken.refresh_token;
            settingsToken.TokenType = authToken.token_type;

            // expires_in is whole seconds, e.g. "3600" at 10:00 UTC gives 11:00 UTC; a null or
            // non-numeric value makes long.Parse throw.
            var expiresIn = DateTime.UtcNow.AddSeconds(long.Parse(authToken.expires_in));
            settingsToken.ExpiresUTC = expiresIn;

            return settingsToken;
        }
    }
}
