/*
 * Runs an upgrade as an install through the bootstrapper engine. StartUpgrade subscribes to plan
 * and apply events and plans LaunchAction.Install. PlanBegin copies settings from the shared
 * config into engine variables, and PlanComplete starts Apply. ApplyComplete reports the result or
 * offers a restart, then allows exit and raises RequestExit.
 */
using System;
using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using Resx = BrareTra.RALNOTEC.BootstrapUI.Resources.Upgrade;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class UpgradeViewModel : BaseViewModel
    {
        IMessageBoxService _messageBoxService;
        BootstrapperApplication _bootstrap;
        InstallerConfig _installConfig;
        private bool _canExit;


        public UpgradeViewModel(BootstrapperApplication bootstrap, InstallerConfig installConfig, IMessageBoxService messageBoxService)
        {
            _bootstrap = bootstrap;
            _messageBoxService = messageBoxService;
            _installConfig = installConfig;
        }

        public void StartUpgrade()
        {
            // HandleWindowClosing reports false from here until ApplyComplete finishes.
            _canExit = false;
            _bootstrap.PlanBegin += DoPlanBegin;
            _bootstrap.PlanComplete += DoPlanComplete;
            _bootstrap.ApplyComplete += DoApplyComplete;
            _bootstrap.Engine.Plan(LaunchAction.Install);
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

        private void DoPlanBegin(object sender, PlanBeginEventArgs e)
        {
            // Written on every plan: 1 when the config asks for IIS, otherwise 0.
            _bootstrap.Engine.NumericVariables["IISInstall"] = _installConfig.InstallIIS ? 1 : 0;
            // Contains is tested first, so the value is read only when the variable exists.
            if (_bootstrap.Engine.NumericVariables.Contains("DBWizardConnectionExists") && _bootstrap.Engine.NumericVariables["DBWizardConnectionExists"] == 1)
            {
                string installFolder = _installConfig.InstallFolder;
                _bootstrap.Engine.NumericVariables["RunDBMaintWizard"] = 1;
                // Example: install folder C:\Program Files\App gives -upgrade -i -p "C:\Program
                // Files\App"; the quotes keep a path with spaces as one argument.
                _bootstrap.Engine.StringVariables["DBWizardCommandLine"] = string.Format("-upgrade -i -p \"{0}\"", installFolder);
            }
        }

        private void DoApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            _bootstrap.ApplyComplete -= DoApplyComplete;

            if (e.Restart == ApplyRestart.RestartInitiated || e.Restart == ApplyRestart.RestartRequired)
            {
                var msg = Resx.RebootDoneMesg;

                if (_messageBoxService.ShowMessage(msg, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    e.Result = Result.Restart;
                }
            }
            else
            {
                // Status 0 is success; any other value shows the failure message. No completion
                // message is shown when a restart is pending.
                if (e.Status == 0)
                {
                    _messageBoxService.ShowMessage(Resx.UpgradeCompleteMessage, MessageBoxButton.OK);
                }
                else
                {
                    _messageBoxService.ShowMessage(Resx.UpgradeFailedMessage, MessageBoxButton.OK);
                }
            }
            _canExit = true;
            OnRequestExit();
        }

        private void DoPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // Unsubscribes first, so a later plan does not start another apply through this
            // handler.
            _bootstrap.PlanComplete -= DoPlanComplete;
            _bootstrap.Engine.Apply(IntPtr.Zero);
        }
    }
}
