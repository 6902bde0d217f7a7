/*
 * Fetches Google access tokens, reusing a current token until its expiry time and otherwise
 * refreshing it from the robot account's refresh token in the Google settings. The first overload
 * decides whether a refresh is needed and passes the work to the second, which performs it through
 * RefreshAccessToken.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    /// <summary>
    /// Contains methods for retrieving and updating tokens from Google Services
    /// </summary>
    partial class GoogleTokenHelper
    {
        public static async Task<GoogleSettingsToken> GetAuthTokenAsync(GoogleSettingsToken currentToken, ISettingsService settingsService, PAGoogleTokenType tokenType = PAGoogleTokenType.RobotAccount)
        {
            var settings = (GoogleSettings)settingsService.GetGoogleSettings().Value;
            var token = currentToken;
            bool isExpired = true;

            if (currentToken != null)
            {
                // A token counts as expired from the instant expires_at is reached, and a null
                // token is always treated as expired.
                isExpired = DateTimeOffset.Now >= currentToken.expires_at;
                settings = (GoogleSettings)settingsService.GetGoogleSettings().Value;
            }
            
            if (isExpired)
            {
                token = await GetAuthTokenAsync(tokenType, settingsService, settings).ConfigureAwait(false);
            }
            
            return token;
        }
        public static async Task<GoogleSettingsToken> GetAuthTokenAsync(
            PAGoogleTokenType tokenType,
            ISettingsService settingsService,
            GoogleSettings settings = null,
            bool forceRefresh = false
            )
        {
            
            if (settings == null) {
                settings = (GoogleSettings)settingsService.GetGoogleSettings().Value;
            }

            GoogleSettingsToken token = null;

            // Only RobotAccount tokens are refreshed, and any other type returns null. The new
            // token is also stored on the settings object that was passed in or fetched.
            if (tokenType == PAGoogleTokenType.RobotAccount)
            {
                GoogleSettingsToken temp = null;
                temp = await RefreshAccessToken(settings.RobotAccount.RefreshToken, tokenType).ConfigureAwait(false);
                settings.RobotAccount.Token = temp;

                return temp;
            }

            return token;
        }
    }
}
