/*
 * Kinds of Google credential: user or robot account, access or refresh token.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAGoogleTokenType
    {
        UserAccount = 0,
        RobotAccount,
        AccessToken,
        RefreshToken
    }
}
