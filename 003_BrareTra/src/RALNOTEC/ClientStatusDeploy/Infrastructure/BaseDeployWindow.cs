using Ninject;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.ClientCommon.IBrareTraClientService;
using BrareTra.RALNOTEC.ClientDeployAuditService;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    /// <summary>
    /// Window that talks to the deployment audit service about the tool's configuration.
    /// </summary>
    public class BaseDeployWindow : BaseWindow
    {
        /// <summary>
        /// The tool's configuration folder, which the service reads and updates.
        /// </summary>
        protected string ConfigPath
        {
            get { return BrareTraClientCache.GetApplicationDataPath(); }
        }

        protected ClientDeployAuditServiceClient CreateServiceClient()
        {
            return KernelLoader.Kernel.Get<ClientDeployAuditServiceClient>();
        }
    }
}
