/*
 * Drives the uninstall page: it shows a confirmation, and on the next button starts a WiX
 * bootstrapper uninstall and follows it to the end. Validate subscribes to PlanComplete and
 * ApplyComplete and then calls Engine.Plan. DoPlanComplete starts Engine.Apply, and
 * DoApplyComplete unsubscribes and shows either the outcome or a reboot prompt. The Executing flag
 * also serves as the busy indicator and disables exit while the engine runs.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using BrareTra.RALNOTEC.BootstrapUI.Resources;
using System;
using System.ComponentModel;
using System.Windows;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    class ConfirmUninstallViewModel : BaseWizardViewModel
    {

        private bool _executing;
        private string _description;

        BootstrapperApplication _bootstrap;

        public ConfirmUninstallViewModel(InstallerConfig installConfig, BootstrapperApplication bootstrap, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            _bootstrap = bootstrap;
            CanMoveNext = true;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.ConfirmUninstall; }
        }

        public string Description
        {
            get { return _description; }
            set { ChangeNotifyProperty(ref _description, value); }
        }

        public bool Executing
        {
            get { return _executing; }
            // Sets IsBusy and turns exit off for as long as the engine runs; clearing the flag
            // turns exit back on.
            set { IsBusy = value; this.CanExit = !value; ChangeNotifyProperty(ref _executing, value); }
        }

        public override void Refresh()
        {
            Description = BrareTra.RALNOTEC.BootstrapUI.Resources.ConfirmUninstall.AskUninstallMesg;
            NextLabel = BrareTra.RALNOTEC.BootstrapUI.Resources.ConfirmUninstall.UninstallButton;
        }

      
        public override bool Validate()
        {
            // The guard keeps a second press from planning twice or attaching the handlers again.
            if(Executing == false)
            {
                this.Executing = true;
                // Handlers are attached before Plan is called so that the completion events cannot
                // be missed.
                this.RegisterEvents();

                this.Description = ConfirmUninstall.UninstallingMesg;
                this.ShowNext = false;
                this.ShowPrevious = false;
                this.ExitLabel = ConfirmUninstall.UpdatingButton;

                _bootstrap.Engine.Plan(LaunchAction.Uninstall);
            }
            // Returns false on every path, so the wizard stays on this page while the uninstall
            // reports its progress here.
            return false;
        }

        private void RegisterEvents()
        {
            _bootstrap.PlanComplete += this.DoPlanComplete;
            _bootstrap.ApplyComplete += this.DoApplyComplete;
        }

        private void UnregisterEvents()
        {
            _bootstrap.PlanComplete -= this.DoPlanComplete;
            _bootstrap.ApplyComplete -= this.DoApplyComplete;
        }

        private void DoApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            // Detaching here pairs with RegisterEvents, so each handler runs once per uninstall.
            this.UnregisterEvents();

            // When the reboot is accepted Executing stays true, so exit stays disabled.
            if(e.Restart == ApplyRestart.RestartInitiated || e.Restart == ApplyRestart.RestartRequired)
            {
                var rebootMesg = Uninstall.RebootDoneMesg;
                var rebootRslt = this.ShowMessage(rebootMesg, MessageBoxButton.YesNo);
                if (rebootRslt == MessageBoxResult.Yes)
                {
                    // Setting Result to Restart hands the reboot to the bootstrapper engine.
                    e.Result = Result.Restart;
                }
                else
                {
                    Description = ConfirmUninstall.UninstallCompleteMesg;
                    this.ExitLabel = ConfirmUninstall.DoneButton;
                    this.Executing = false;
                }
            }
            else
            {
                Description = ConfirmUninstall.UninstallCompleteMesg;
                this.ExitLabel = ConfirmUninstall.DoneButton;
                this.Executing = false;
                this.ShowPrevious = false;
                this.ShowNext = false;   
            }
        }

        private void DoPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // IntPtr.Zero is passed as the parent window handle for the engine's Apply.
            _bootstrap.Engine.Apply(IntPtr.Zero);
        }

    }
}
