/*
 * Uninstalls the product. Silent runs plan an uninstall directly and rely on the base strategy's
 * silent handlers to apply and shut down. Interactive runs ask first. On Yes, the uninstall window
 * and view model are created on the dispatcher and StartUninstall runs once the window is shown.
 * On No, the dispatcher shuts down at once.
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
    class UninstallStrategy : BaseStrategy
    {
        public override void Run()
        {
            if (IsSilent)
            {
                _bootstrap.Engine.Plan(LaunchAction.Uninstall);
            }
            else
            {
                if (ShowMessage(Resources.Wizard.AskUninstall, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        _bootstrap.Engine.CloseSplashScreen();

                        var window = new UninstallWindow();
                        var viewModel = new UninstallViewModel(_bootstrap, new MessageBoxService(window));

                        window.DataContext = viewModel;

                        EventHandler closeHandler = delegate (object sender, EventArgs args)
                        {
                            // Close is marshaled onto the dispatcher so that it works even when
                            // RequestExit is raised from a thread other than the window's.
                            Dispatcher.Invoke(new Action(() => { window.Close(); }));
                        };

                        viewModel.RequestExit += closeHandler;
                        window.Closed += (closesender, closeargs) => { Dispatcher.InvokeShutdown(); };
                        window.Show();

                        // Started only after RequestExit and Closed are wired, so an exit during
                        // the uninstall still closes the window and shuts down.
                        viewModel.StartUninstall();
                    }));
                }
                else
                {
                    Dispatcher.InvokeShutdown();
                }
            }
        }
    }
}
