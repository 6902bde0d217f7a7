/*
 * Byte-sized certification device type: Default (0) or CustomAuthentication (1).
 */
namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    public enum SdkCertificationDeviceType : byte
    {
        Default,
        CustomAuthentication
    }
}
