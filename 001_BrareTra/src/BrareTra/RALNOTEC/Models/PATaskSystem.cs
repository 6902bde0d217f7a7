/*
 * System tasks: device upload, allowance auto-reset and Active Directory cleanup.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PATaskSystem
    {
        DeviceUpload,
        AutoResetUserAllowance,
        ActiveDirectoryCleanup
    }
}
