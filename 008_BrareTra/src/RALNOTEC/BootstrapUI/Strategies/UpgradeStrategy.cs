/*
 * Upgrades over an installed bundle. Initialize also hooks PlanRelatedBundle so that related
 * bundles with no requested action are planned for removal, and Cleanup unhooks it. Silent runs
 * plan an install and let the base silent handlers apply and exit. Interactive runs ask first,
 * then show the upgrade window and start the upgrade, or shut down if the answer is No.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.ViewModels;
using BrareTra.RALNOTEC.BootstrapUI.Views;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Windows;
using System.Windows.Threading;

namespace BrareTra.RALNOTEC.BootstrapUI.Strategies
{
    class UpgradeStrategy : BaseStrategy
    {
        public override void Initialize(BootstrapperApplication bootstrap, Models.InstallerConfig installConfig)
        {
            base.Initialize(bootstrap, installConfig);

            // Attached in every display mode, unlike the silent handlers in the base class.
            _bootstrap.PlanRelatedBundle += DoPlanRelatedBundle;
        }

        public override void Run()
        {
            if (IsSilent)
            {
                // Plans an install; removal of the related bundle comes from DoPlanRelatedBundle
                // during this plan.
                _bootstrap.Engine.Plan(LaunchAction.Install);
            }
            else
            {
                if (ShowMessage(Resources.Upgrade.AskUpgrade, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        _bootstrap.Engine.CloseSplashScreen();

                        var window = new UpgradeWindow();
                        var viewModel = new UpgradeViewModel(_bootstrap, _installConfig, new MessageBoxService(window));

                        window.DataContext = viewModel;

                        EventHandler closeHandler = delegate (object sender, EventArgs args)
                        {
                            // Marshaled so the window is closed on its own thread, whichever
                            // thread raises RequestExit.
                            Dispatcher.Invoke(new Action(() => { window.Close(); }));
                        };

                        viewModel.RequestExit += closeHandler;
                        window.Closed += (closesender, closeargs) => { Dispatcher.InvokeShutdown(); };
                        window.Show();

                        // Called after RequestExit and Closed are wired, so an exit during the
                        // upgrade reaches them.
                        viewModel.StartUpgrade();
                    }));
                }
                else
                {
                    Dispatcher.InvokeShutdown();
                }
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();

            _bootstrap.PlanRelatedBundle -= DoPlanRelatedBundle;
        }

        private void DoPlanRelatedBundle(object sender, PlanRelatedBundleEventArgs e)
        {
            // Only a related bundle with no requested action is changed; any other requested state
            // is left as planned.
            if (e.State == RequestState.None)
            {
                e.State = RequestState.Absent;
            }
        }
    }
}
