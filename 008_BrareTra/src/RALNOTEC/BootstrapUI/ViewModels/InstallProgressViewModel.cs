/*
 * Runs the install itself and reports its progress through the WiX bootstrapper passed in. The
 * constructor locks every navigation button. Refresh, guarded by Executing, subscribes to the
 * package begin, package complete and apply complete events and then calls Engine.Plan for an
 * install. As packages run, DoExecutePackageBegin maps each package id to a status text, and
 * DoExecutePackageComplete records the last package and whether the web part was installed.
 * DoApplyComplete detaches the handlers and then either asks about a reboot and shuts the
 * bootstrapper dispatcher down, or shows a success or error message and re-enables exit.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using BrareTra.RALNOTEC.BootstrapUI.Resources;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    class InstallProgressViewModel : BaseWizardViewModel
    {
        private string _description;
        private bool _executing;
        private string _installStep;

        /// <summary>
        /// Id of the most recently finished package; on a reboot or a failure it decides which
        /// message is shown.
        /// </summary>
        private string _lastPackageId;
        /// <summary>
        /// Set only when the WebInstaller package completes and the WebAdmin feature was chosen; it
        /// makes the final page show a launch link.
        /// </summary>
        private bool _installedWeb;
        private bool _showLink;
        private string _webLaunchLink;


        BootstrapperApplication _bootstrap;


        public InstallProgressViewModel(InstallerConfig installConfig, BootstrapperApplication bootstrap, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            _bootstrap = bootstrap;

            //prevent user from doing anything until we're done with installation
            this.CanMovePrevious = false;
            this.ShowPrevious = false;
            this.ShowNext = false;
            this.CanMoveNext = false;
            // Exit stays off until DoApplyComplete sets Executing to false.
            this.CanExit = false;

            this.ExitLabel = InstallProgress.UpdatingButtonText;
            this.Description = InstallProgress.DescriptionRunning;
            this.InstallStep = InstallProgress.InstallPreparing;
        }

        public override void Refresh()
        {
            
            // Refresh may be called more than once; Executing keeps the plan from starting again
            // and the handlers from being attached twice.
            if (!Executing)
            {
                Executing = true;
                RegisterProgressEvents();
                _bootstrap.Engine.Plan(LaunchAction.Install);
            }
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.InstallProgress; }
        }

        public string InstallStep
        {
            get { return _installStep; }
            set { ChangeNotifyProperty(ref _installStep, value); }
        }

        public string Description
        {
            get { return _description; }
            set { ChangeNotifyProperty(ref _description, value); }
        }

        public bool Executing
        {
            get { return _executing; }
            set
            {
                IsBusy = value;
                this.CanExit = !value;
                ChangeNotifyProperty(ref _executing, value); 
            }
        }

        public bool ShowLink
        {
            get { return _showLink; }
            set { ChangeNotifyProperty(ref _showLink, value); }
        }

        public string WebLaunchLink
        {
            get { return _webLaunchLink; }
            set { ChangeNotifyProperty(ref _webLaunchLink, value); }
        }

        /// <summary>
        /// Package ids not listed here fall through to the cleaning-up text.
        /// </summary>
        private void DoExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            if(e.PackageId == "Sql2012Express")
            {
                InstallStep = InstallProgress.InstallingSQL2012;
            }
            else if (e.PackageId == "IISExpress832" || e.PackageId == "IISExpress864")
            {
                InstallStep = InstallProgress.InstallingIISExpress;
            }
            else if (e.PackageId == "WebInstaller")
            {
                InstallStep = InstallProgress.InstallingPAInfinite;
            }
            else if(e.PackageId == "ClientInstaller")
            {
                InstallStep = InstallProgress.InstallingPAClient;
            }
            else if(e.PackageId == "DBMaintWizard")
            {
                InstallStep = InstallProgress.RunningDBWizard;
            }
            else if(e.PackageId == "IISSetup")
            {
                InstallStep = InstallProgress.InstallingIIS;
            }
            else if(e.PackageId == "IISExpressSetup")
            {
                InstallStep = InstallProgress.ConfiguringASPNET;
            }
            else
            {
                InstallStep = InstallProgress.InstallCleaningUp;
            }
        }

        private void DoExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            if(e.PackageId == "WebInstaller" && _installConfig.Features.HasFlag(PAFeatureOptions.WebAdmin))
            {
                _installedWeb = true;
            }
            // Clears the status line between packages until the next begin event sets it again.
            InstallStep = "";
            _lastPackageId = e.PackageId;
        }

        private void DoApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
           this.UnregisterProgressEvents();
            if(e.Restart == ApplyRestart.RestartInitiated || e.Restart == ApplyRestart.RestartRequired)
            {
                //need to reboot
                var rebootMesg = "";
                // A reboot after the web or client package gets the "done" message; after any
                // other package the options are stored through StoreOptions, and the message says
                // setup continues after the reboot.
                if(_lastPackageId == "WebInstaller" || _lastPackageId == "ClientInstaller")
                {
                    rebootMesg = InstallProgress.RebootAndDoneMesg;
                }
                else
                {
                    rebootMesg = InstallProgress.RebootAndContinueMesg;
                    _installConfig.StoreOptions();
                }
                var rebootRslt = this.ShowMessage(rebootMesg, MessageBoxButton.YesNo);
                if (rebootRslt == MessageBoxResult.Yes)
                {
                   // Answering No leaves Result unchanged, so no reboot is requested here.
                   e.Result = Result.Restart;
                }
               
                this.Executing = false;
                // The dispatcher loop is shut down whichever answer the user gave.
                InfiniteBootstrap.BootstrapperDispatcher.InvokeShutdown();
            }
            else
            {
                // Any nonzero Status takes the error branch, where the last package id selects the
                // message.
                if (e.Status == 0) //we're done successfully.
                {
                    if(_installedWeb)
                    {
                        Description = InstallProgress.DescriptionDoneWeb;
                        if (_installConfig.IISOptions.UsingNonStandardPorts)
                        {
                            WebLaunchLink = $"http://{Environment.MachineName}:{_installConfig.IISOptions.HttpPort}";
                        }
                        else
                        {
                            WebLaunchLink = $"http://{Environment.MachineName}";
                        }
                        ShowLink = true;
                    }
                    else
                    {
                        Description = InstallProgress.DescriptionDoneGeneral;
                    }
                }
                else
                {
                    if(_lastPackageId =="DBMaintWizard")
                    {
                        //database maintenance wizard failed.
                        Description = InstallProgress.RunningDBWizardError;
                    }
                    else
                        Description = InstallProgress.UnexpectedError;
                }

                // Both outcomes end with the exit button relabeled and, through Executing, enabled
                // again.
                this.ExitLabel = InstallProgress.DoneButtonText;
                Executing = false;
            }
        }

        /// <summary>
        /// All three handlers are attached together here and detached together in
        /// UnregisterProgressEvents.
        /// </summary>
        private void RegisterProgressEvents()
        {
            _bootstrap.ExecutePackageBegin += this.DoExecutePackageBegin;
            _bootstrap.ExecutePackageComplete += this.DoExecutePackageComplete;
            _bootstrap.ApplyComplete += this.DoApplyComplete;
        }

        private void UnregisterProgressEvents()
        {
            _bootstrap.ExecutePackageBegin -= this.DoExecutePackageBegin;
            _bootstrap.ExecutePackageComplete -= this.DoExecutePackageComplete;
            _bootstrap.ApplyComplete -= this.DoApplyComplete;
        }


    }
}
