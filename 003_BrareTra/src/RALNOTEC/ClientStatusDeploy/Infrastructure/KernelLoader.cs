using Ninject;
using BrareTra.RALNOTEC.ClientDeployAuditService;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    /// <summary>
    /// Builds the tool's kernel; Load binds the deployment audit service client the windows use.
    /// </summary>
    internal static class KernelLoader
    {
        public static IKernel Kernel { get; private set; }

        public static void Load()
        {
            Kernel = new StandardKernel();
            Kernel.Bind<ClientDeployAuditServiceClient>().ToSelf();
        }
    }
}
