/*
 * Checks network credentials or looks up a user by name, and returns a PAAuthenticationResult with
 * the found user handed back through an out parameter.
 */
#region Using Statements

using BrareTra.RALNOTEC.Models;

#endregion Using Statements

namespace BrareTra.RALNOTEC.Authentication
{
	internal interface IPANetworkAuthenticator
    {
        PAAuthenticationResult Validate(string name, string password, out NetworkUser user);

        PAAuthenticationResult NameToUser(string name, out NetworkUser user);
    }

	/// <summary>
	/// Success has value 0, so an unset result reads as Success.
	/// </summary>
	public enum PAAuthenticationResult
    {
        Success,
        FailedAuthentication,
        FailedGetUser,
        FailedUserDisabled,
        FailedDomain,
    }
}
