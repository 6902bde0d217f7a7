/*
 * Registration outcome codes; zero means success, three an unknown result.
 */
namespace BrareTra.RALNOTEC.LexmarkRegistration.Enums
{
    public enum RegistrationResultCode
    {
        SUCCESSFUL = 0,
        AUTHENTICATION_ERROR = 1,
        APPLICATION_NOT_FOUND = 2,
        UNKNOWN = 3,
    }
}
