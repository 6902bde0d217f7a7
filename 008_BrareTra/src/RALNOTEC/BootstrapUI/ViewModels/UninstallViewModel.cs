/*
 * Drives an uninstall through the bootstrapper engine. The constructor subscribes to PlanComplete
 * and ApplyComplete, and StartUninstall plans LaunchAction.Uninstall. Plan completion starts
 * Apply, and apply completion offers a restart if one is needed, then allows exit and raises
 * RequestExit. HandleWindowClosing reports false until then.
 */
using System;
using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using BrareTra.Common.WPF;
using Resx = BrareTra.RALNOTEC.BootstrapUI.Resources.Uninstall;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;

    internal class UninstallViewModel : BaseViewModel
    {
        private bool _canExit;
        BootstrapperApplication _bootstrap;
        IMessageBoxService _messageBoxService;

        public UninstallViewModel(BootstrapperApplication bootstrap, IMessageBoxService messageBoxService)
        {
            _bootstrap = bootstrap;
            _bootstrap.PlanComplete += DoPlanComplete;
            _bootstrap.ApplyComplete += DoApplyComplete;
            _messageBoxService = messageBoxService;
        }

        public void StartUninstall()
        {
            _canExit = false;
            // Closing is blocked from here until ApplyComplete sets _canExit.
            _bootstrap.Engine.Plan(LaunchAction.Uninstall);
        }

        public event EventHandler RequestExit;

        private void OnRequestExit()
        {
            if (_canExit)
            {
                if (RequestExit != null) RequestExit(this, EventArgs.Empty);
            }
        }

        public override bool HandleWindowClosing()
        {
            return _canExit;
        }

        private void DoApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            _bootstrap.ApplyComplete -= DoApplyComplete;

            // Example: RestartRequired answered with Yes sets Result.Restart on the event args for
            // the engine; No leaves the result unchanged.
            if (e.Restart == ApplyRestart.RestartInitiated || e.Restart == ApplyRestart.RestartRequired)
            {
                var msg = Resx.RebootDoneMesg;

                if (_messageBoxService.ShowMessage(msg, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    e.Result = Result.Restart;
                }
            }
            _canExit = true;
            OnRequestExit();
        }

        private void DoPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // IntPtr.Zero passes no parent window handle to the engine.
            _bootstrap.Engine.Apply(IntPtr.Zero);
        }
    }
}
