/*
 * Declares the authorization shared by every web API service: by user credentials, by token and
 * cookie name, or as a calling server identified by a Guid.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using BrareTra.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    public interface IWebApiService
    {
        Task<bool> AuthorizeAsync(PAAuthenticationOption authentType, string userName, string password, bool cardEncoded = false);
        /// <summary>
        /// Both arguments default to empty strings.
        /// </summary>
        Task<bool> AuthorizeAsync(string token = "", string authCookieName = "");
        Task<bool> AuthorizeServerAsync(Guid callingServer, int impersonateUserId = 0);
        Exception LastException { get; }
        HttpStatusCode LastStatus { get; }
        string LastAuthError { get; }

        string Token { get; }
    }


}
