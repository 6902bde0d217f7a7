/*
 * Byte-sized: None is 0 and Custom is 4; no member has 1 to 3.
 */
namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    public enum UserAuthenticationManagementType : byte
    {
        None,
        Custom = 4
    }
}
