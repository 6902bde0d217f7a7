/*
 * Gives the App class one shared NLog logger named ClientStatusDeploy.
 */
using NLog;

namespace BrareTra.RALNOTEC.ClientStatusDeploy
{
    public partial class App
    {
        private static readonly Logger Logger = LogManager.GetLogger("ClientStatusDeploy");
    }
}
