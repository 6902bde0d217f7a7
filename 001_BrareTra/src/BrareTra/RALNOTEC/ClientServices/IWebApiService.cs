using BrareTra.RALNOTEC.Models;
using System;
using System.Net;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// LastException, LastStatus and LastAuthError hold the state of the most recent request only,
    /// so read them right after the call that failed.
    /// </summary>
    public interface IWebApiService
    {
        /// <summary>
        /// Authorizes with either credentials, or optionall just a token
        /// </summary>
        /// <param name="token">A Token string to use; null to request new token</param>
        /// <param name="authCookieName">Authentication Cookie Name, defaults to: lanrarix_auth</param>
        /// <returns>True if successfull, False if not</returns>
        Task<bool> AuthorizeAsync(string token = "", string authCookieName = "");

        /// <summary>
        /// Authorizes with specified user credentials
        /// </summary>
        /// <param name="authentType">How to authenticate to the server -- authentication type</param>
        /// <param name="userName">user name to authenticate with; if the user is being impersonated then the format must match a required format as outlined for the specific function</param>
        /// <param name="password">password to authenticate with; if the user is being impersonated then the format must match a required format as outlined for the specific function</param>
        /// <param name="cardEncoded">set to true if payload is card reader binary encoded; if the user is being impersonated then the format must match a required format as outlined for the specific function</param>
        /// <returns>True if authorized successfully, false if not</returns>
        Task<bool> AuthorizeAsync(PAAuthenticationOption authentType, string userName, string password, bool cardEncoded = false);

        /// <summary>
        /// Authorizes as a server
        /// </summary>
        /// <param name="callingServer">Guid of the calling server</param>
        /// <param name="impersonateUserId">The userId to impersonate</param>
        /// <returns>True if successful, False if not authorized</returns>
        Task<bool> AuthorizeServerAsync(Guid callingServer, int impersonateUserId = 0);

        /// <summary>
        /// Return the last exception encountered
        /// </summary>
        Exception LastException { get; }

        /// <summary>
        /// Return the HTTP status of the last request
        /// </summary>
        HttpStatusCode LastStatus { get; }
        /// <summary>
        /// Holds the authentication failure text from the last authorization attempt; it goes with
        /// the bool returned by the AuthorizeAsync methods.
        /// </summary>
        string LastAuthError { get; }

        /// <summary>
        /// Gets the token currently in use
        /// </summary>
        string Token { get; }
    }
}
