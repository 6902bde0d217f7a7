using System.ComponentModel.Design;
using BrareTra.RALNOTEC.ClientDeployAuditService;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    /// <summary>
    /// Holds the tool's services; Load registers the deployment audit service client the windows use.
    /// </summary>
    internal static class KernelLoader
    {
        public static ServiceContainer Kernel { get; private set; }

        public static void Load()
        {
            Kernel = new ServiceContainer();
            Kernel.AddService(typeof(ClientDeployAuditServiceClient), (container, type) => new ClientDeployAuditServiceClient());
        }
    }
}
