/*
 * Defines a credential check that reports a PAAuthenticationResult code and hands back the matched
 * user through an out parameter.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Authentication
{
    public enum PAAuthenticationResult
    {
        /// <summary>
        /// Only zero means success.
        /// </summary>
        Success = 0,

        FailedAuthentication = 1,

        FailedGetUser = 2,

        FailedUserDisabled = 3,

        FailedDomain = 4

    }

    interface IPANetworkAuthenticator
    {
        PAAuthenticationResult Validate(string name, string password, out NetworkUser user);
        PAAuthenticationResult NameToUser(string name, out NetworkUser user);

    }
}
