/*
 * Three outcomes from deploy service calls, explicitly numbered 0 through 2.
 */
namespace BrareTra.RALNOTEC.ClientStatusDeploy.Services
{
    internal enum DeployResult
    {
        Success = 0,
        NotReachable = 1,
        Failed = 2
    }
}
