/*
 * Refuses a downgrade without planning anything. In silent mode it stops the bootstrapper
 * dispatcher at once; otherwise it shows the downgrade error first and then stops it.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.ViewModels;
using BrareTra.RALNOTEC.BootstrapUI.Views;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows;
using System.Windows.Threading;

namespace BrareTra.RALNOTEC.BootstrapUI.Strategies
{
    class DowngradeStrategy : BaseStrategy
    {
        public override void Run()
        {
            if (IsSilent)
            {
                // Do nothing, show will exit
                InfiniteBootstrap.BootstrapperDispatcher.InvokeShutdown();
            }
            else
            {
                ShowMessage(Resources.Wizard.ErrorDowngrade);
                InfiniteBootstrap.BootstrapperDispatcher.InvokeShutdown();
            }
        }
    }
}
