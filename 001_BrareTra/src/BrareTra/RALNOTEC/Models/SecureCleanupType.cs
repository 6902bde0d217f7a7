/*
 * Kinds of secure job cleanup: completed, expired or orphaned jobs.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum SecureCleanupType
    {
        Completed,
        Expired,
        Orphan
    }
}
