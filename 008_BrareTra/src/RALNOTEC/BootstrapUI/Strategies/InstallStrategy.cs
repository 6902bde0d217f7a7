/*
 * Starts an interactive install. On the bootstrapper dispatcher it builds the install window with
 * an InstallViewModel, makes exit requests close the window and window closing shut the dispatcher
 * down, and then closes the splash screen. Silent runs are logged and shut down without planning.
 * Planning and applying are left to the view model and its workflow.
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
    class InstallStrategy : BaseStrategy
    {
        public override void Run()
        {
            if (!IsSilent)
            {
                _bootstrap.Engine.Log(LogLevel.Verbose, "Begin non silent install.");

                // Invoke is synchronous, so the final log line below is written only after the
                // window is shown or the failure is handled.
                Dispatcher.Invoke(new Action(() =>
                {
                    var window = new InstallWindow();
                    var messageBoxService = new MessageBoxService(window);

                    try
                    {
                        var viewModel = new InstallViewModel(_bootstrap, _installConfig, messageBoxService);
                        window.DataContext = viewModel;

                        // Closes the window directly on whichever thread raises RequestExit.
                        EventHandler closeHandler = (sender, args) => { window.Close(); };

                        viewModel.RequestExit += closeHandler;
                        // Closing the window, whether by the view model or by the user, ends the
                        // dispatcher loop and so ends the run.
                        window.Closed += (closesender, closeargs) => { Dispatcher.InvokeShutdown(); };
                        window.Show();
                        _bootstrap.Engine.CloseSplashScreen();
                    }
                    catch (Exception ex)
                    {
                        // A failure while building the view model or showing the window is
                        // reported through the window's message service, logged with its message
                        // and stack trace, and ends the run.
                        messageBoxService.ShowMessage(Resources.Wizard.NonRecoverableInstallExceptionMessage);
                        _bootstrap.Engine.Log(LogLevel.Verbose, "InstallStrategy exception: ");
                        _bootstrap.Engine.Log(LogLevel.Verbose, ex.Message);
                        _bootstrap.Engine.Log(LogLevel.Verbose, ex.StackTrace);
                        Dispatcher.InvokeShutdown();
                    }
                }));
            }
            else
            {
                _bootstrap.Engine.Log(LogLevel.Verbose, "Silent install not suported. Shutting down.");
                Dispatcher.InvokeShutdown();
            }
            _bootstrap.Engine.Log(LogLevel.Verbose, "Finished install strategy.");
        }
    }
}
