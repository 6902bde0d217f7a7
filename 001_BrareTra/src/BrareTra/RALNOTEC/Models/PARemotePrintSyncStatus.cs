/*
 * Remote print sync state: idle, initializing or synchronizing.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PARemotePrintSyncStatus
    {
        Idle = 0,
        Initializing,
        Synchronizing
    }
}
