/*
 * Names five deployment states, each pinned to an explicit integer 0–4.
 */
namespace BrareTra.RALNOTEC.ClientStatusDeploy.Model
{
    internal enum DeploymentStatus
    {
        Pending = 0,
        Working = 1,
        NoReach = 2,
        Success = 3,
        Failed = 4
    }
}
