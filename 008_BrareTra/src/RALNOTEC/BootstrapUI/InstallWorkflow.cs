/*
 * Runs an installer wizard: it picks a workflow type from the install config, builds one view
 * model per wizard step, and moves between those pages. MoveNext checks and validates the current
 * page, then a switch on its step picks the next step from config flags and the workflow type.
 * Every page and the Type setter share the same InstallerConfig object, so a choice made on one
 * page changes the routing of later steps. Going back uses only the PreviousStep recorded on each
 * page when it was entered.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using BrareTra.RALNOTEC.BootstrapUI.ViewModels;
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.BootstrapUI
{
    class InstallWorkflow : BaseChangeModel
    {
        private BootstrapperApplication _bootstrap;
        /// <summary>
        /// Holds one view model per step, created once. Revisiting a step reuses the same object,
        /// so its state stays. Every lookup uses the indexer, so a step that is not registered here
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<InstallWorkflowStep, BaseWizardViewModel> _pages;
        private BaseWizardViewModel _currentPage;
        private InstallerConfig _installConfig;
        private InstallWorkflowType _workflowType;
        private IMessageBoxService _messageBoxService;

        /// <summary>
        /// The order matters here: Type is set before InitializePages, so the setter writes feature
        /// defaults into the config before any page is built from it. The pages must exist before a
        /// start page can be looked up.
        /// </summary>
        public InstallWorkflow(InstallerConfig installConfig, BootstrapperApplication bootstrap, IMessageBoxService messageBoxService)
        {
            _installConfig = installConfig;
			_bootstrap = bootstrap;
			_messageBoxService = messageBoxService;

            // A previous install takes priority, so Home OS or WebDAV machines that already have
            // an install still get Modify.
            if (_installConfig.PreviousConfig != null)
            {
                //If we have a previous install we only want modify
                this.Type = InstallWorkflowType.Modify;
            }
            else if (_installConfig.OSHomeVersion || _installConfig.WebDAVInstalled)
            {
                this.Type = InstallWorkflowType.ClientOnly;
            }
            else
            {
                this.Type = InstallWorkflowType.StepByStep;
            }

            // The strategy page receives this workflow, which lets it change Type later and so
            // reset the config defaults.
            this.InitializePages();

            // The start page is chosen in this order: Modify starts at feature selection even when
            // resuming after a reboot; a fresh install starts at the license; a resume goes
            // straight to progress.
            if (_installConfig.PreviousConfig != null)
            {
                //Modify uses the select features page, since feature list is same as new options
                this.CurrentPage = _pages[InstallWorkflowStep.SelectFeatures];
            }
            else if (!installConfig.RebootResume)
            {
                this.CurrentPage = _pages[InstallWorkflowStep.LicenseAgreement];
            }
            else
            {
                this.CurrentPage = _pages[InstallWorkflowStep.InstallProgress];
            }

            // Refreshed here because MoveNext and MovePrevious refresh only the pages they move
            // to.
            this.CurrentPage.Refresh();
        }

        public InstallWorkflowType Type
        {
            get
            {
                return _workflowType;
            }
            // Defaults are written only when not resuming after a reboot, so resumed settings are
            // kept. Modify leaves the config unchanged. For example, StepByStep with SQL Express
            // already installed gives Features All, UseSqlExpress true and CreateDatabase false.
            set
            {
                _workflowType = value;

                if (!_installConfig.RebootResume)
                {
                    if (_workflowType == InstallWorkflowType.Advanced || _workflowType == InstallWorkflowType.StepByStep)
                    {
                        _installConfig.Features = PAFeatureOptions.All;
                        _installConfig.UseSqlExpress = true;
                        _installConfig.CreateDatabase = _installConfig.SqlExpressInstalled ? false : true;
                    }
                    else if (_workflowType == InstallWorkflowType.ClientOnly)
                    {
                        _installConfig.Features = PAFeatureOptions.Client;
                        _installConfig.UseSqlExpress = true;
                        _installConfig.CreateDatabase = false;
                    }
                }
            }
        }

        public BaseWizardViewModel CurrentPage
        {
            get
            {
                return _currentPage;
            }
            private set
            {
                this.ChangeNotifyProperty(ref _currentPage, value);
            }
        }

        /// <summary>
        /// Returns true only when the page changed. It returns false when the page refuses to move
        /// or fails validation, and the current page stays.
        /// </summary>
        public bool MoveNext()
        {
            bool moveReported = false;

            if (this.CurrentPage.CanMoveNext)
            {
                if (this.CurrentPage.Validate())
                {
                    InstallWorkflowStep next = this.CurrentPage.Step;
                    // Where a branch ends, this is its destination: the modify summary in Modify,
                    // otherwise the normal summary.
                    InstallWorkflowStep continueWithIt = (this.Type == InstallWorkflowType.Modify) ?
                        InstallWorkflowStep.ModifyInstallSummary : InstallWorkflowStep.InstallSummary;

                    switch(this.CurrentPage.Step)
                    {
                        // Example with StepByStep and neither WebDAV nor Home OS: License,
                        // SelectStrategy, SelectInstallFolder, SelectFeatures, then ports,
                        // database or summary depending on config.
                        case InstallWorkflowStep.LicenseAgreement:
                            if (_installConfig.WebDAVInstalled)
                                next = InstallWorkflowStep.NotifyWebDAV;
                            else if (_installConfig.OSHomeVersion)
                                next = InstallWorkflowStep.NotifyHomeOS;
                            else
                                next = InstallWorkflowStep.SelectStrategy;
                            break;
                        case InstallWorkflowStep.NotifyWebDAV:
                            next = InstallWorkflowStep.SelectInstallFolder;
                            break;
                        case InstallWorkflowStep.NotifyHomeOS:
                            next = InstallWorkflowStep.SelectInstallFolder;
                            break;
                        case InstallWorkflowStep.SelectStrategy:
                            next = InstallWorkflowStep.SelectInstallFolder;
                            break;
                        // Advanced and ClientOnly skip feature selection and go straight to the
                        // client warning.
                        case InstallWorkflowStep.SelectInstallFolder:
                            if (this.Type == InstallWorkflowType.Advanced)
                                next = InstallWorkflowStep.WarnClientInstall;
                            else if (this.Type == InstallWorkflowType.ClientOnly)
                                next = InstallWorkflowStep.WarnClientInstall;
                            else
                                next = InstallWorkflowStep.SelectFeatures;
                            break;

                        case InstallWorkflowStep.SelectFeatures:
                            // The checks are tried in order, and the first one that matches wins.
                            // A new client install is warned first. In Modify, clearing all
                            // features leads to the uninstall confirmation.
                            if (_installConfig.NewClientInstall)
                                next = InstallWorkflowStep.WarnClientInstall;
                            else if (this.Type == InstallWorkflowType.Modify && _installConfig.Features == PAFeatureOptions.None)
                                next = InstallWorkflowStep.ConfirmUninstall;
                            else if (_installConfig.AskForHttpPorts())
                                next = InstallWorkflowStep.SetHTTPPorts;
                            else if (this.AskCreateDatabase)
                                next = InstallWorkflowStep.AskCreateDatabase;
                            else
                                next = continueWithIt;
                            break;
                        // The client-only path skips ports and database questions and asks for the
                        // client URL.
                        case InstallWorkflowStep.WarnClientInstall:
                            if (_installConfig.ClientOnlyInstall)
                                next = InstallWorkflowStep.AskClientUrl;
                            else if (_installConfig.AskForHttpPorts())
                                next = InstallWorkflowStep.SetHTTPPorts;
                            else if (this.AskCreateDatabase)
                                next = InstallWorkflowStep.AskCreateDatabase;
                            else
                                next = continueWithIt;
                            break;
                        case InstallWorkflowStep.SetHTTPPorts:
                            if (this.AskCreateDatabase)
                                next = InstallWorkflowStep.AskCreateDatabase;
                            else
                                next = continueWithIt;
                            break;
                        // For example, CreateDatabase true with SqlExpressInstalled false leads to
                        // the SQL Express page; any other combination goes to the summary.
                        case InstallWorkflowStep.AskCreateDatabase:
                            if (_installConfig.CreateDatabase && !_installConfig.SqlExpressInstalled)
                                next = InstallWorkflowStep.AskInstallSQLExpress;
                            else
                                next = continueWithIt;
                            break;
                        case InstallWorkflowStep.AskInstallSQLExpress:
                            next = continueWithIt;
                            break;
                        // A fresh client-only install goes straight to progress with no summary.
                        // In Modify it goes to the modify summary.
                        case InstallWorkflowStep.AskClientUrl:
                            if (_installConfig.ClientOnlyInstall && this.Type != InstallWorkflowType.Modify)
                                next = InstallWorkflowStep.InstallProgress;
                            else
                                next = continueWithIt;
                            break;
                        case InstallWorkflowStep.InstallSummary:
                            next = InstallWorkflowStep.InstallProgress;
                            break;
                        case InstallWorkflowStep.ModifyInstallSummary:
                            next = InstallWorkflowStep.InstallProgress;
                            break;

                        // InstallProgress and ConfirmUninstall have no case. Moving next from
                        // them, when allowed and valid, throws.
                        default:
                            throw new InvalidOperationException();
                    }  
                    if (next != this.CurrentPage.Step)
                    {
                        moveReported = true;
                        // The step is saved before CurrentPage is replaced, because afterwards
                        // CurrentPage.Step is already the new step. Storing it on the page just
                        // entered lets Back return along the branch actually taken.
                        InstallWorkflowStep prevStep = this.CurrentPage.Step;
                        this.CurrentPage = _pages[next];
						this.CurrentPage.PreviousStep = prevStep;

						this.CurrentPage.Refresh();
                    }
                }
            }        

            return moveReported;
        }

        /// <summary>
        /// Walks back one page using the stored PreviousStep. It changes no PreviousStep values, so
        /// repeated calls follow the chain back. A page whose PreviousStep equals its own step
        /// cannot go back.
        /// </summary>
        public bool MovePrevious()
        {
            bool movedPrevious = false;
            if (    this.CurrentPage.CanMovePrevious 
                 && this.CurrentPage.PreviousStep != this.CurrentPage.Step)
            {
                movedPrevious = true;
                // After this assignment, CurrentPage.PreviousStep refers to the earlier page, so
                // the next call goes one step further back.
                this.CurrentPage = _pages[this.CurrentPage.PreviousStep];           
                this.CurrentPage.Refresh();
            }

            return movedPrevious;
        }

        private void InitializePages()
        {
            // A new dictionary is built on each call. It is called only from the constructor, so
            // each workflow has one set of pages.
            _pages = new Dictionary<InstallWorkflowStep, BaseWizardViewModel>();

            _pages.Add(InstallWorkflowStep.LicenseAgreement, new LicenseAgreementViewModel(_installConfig, _messageBoxService));
            _pages.Add(InstallWorkflowStep.SelectStrategy, new SelectInstallWorkflowViewModel(_installConfig, this, _messageBoxService));
            _pages.Add(InstallWorkflowStep.SelectInstallFolder, new SelectInstallFolderViewModel(_installConfig, new CommonSelectFolder(), _messageBoxService));
            _pages.Add(InstallWorkflowStep.SelectFeatures, new SelectFeaturesViewModel(_installConfig, _messageBoxService));
            _pages.Add(InstallWorkflowStep.WarnClientInstall, new WarnClientInstallViewModel(_installConfig, _messageBoxService));
            _pages.Add(InstallWorkflowStep.SetHTTPPorts, new SetHTTPPortsViewModel(_installConfig, _messageBoxService));
            _pages.Add(InstallWorkflowStep.AskCreateDatabase, new AskCreateDatabaseViewModel(_installConfig, _messageBoxService));
            _pages.Add(InstallWorkflowStep.AskInstallSQLExpress, new AskInstallSQLExpressViewModel(_installConfig, _messageBoxService));
			_pages.Add(InstallWorkflowStep.AskClientUrl, new AskClientUrlViewModel(_installConfig, _messageBoxService));
			_pages.Add(InstallWorkflowStep.InstallSummary, new InstallSummaryViewModel(_installConfig, _messageBoxService));
            _pages.Add(InstallWorkflowStep.ModifyInstallSummary, new ModifyInstallSummaryViewModel(_installConfig, _messageBoxService));
			// Only the uninstall confirmation and progress pages receive the bootstrapper.
			_pages.Add(InstallWorkflowStep.ConfirmUninstall, new ConfirmUninstallViewModel(_installConfig, _bootstrap, _messageBoxService));
			_pages.Add(InstallWorkflowStep.InstallProgress, new InstallProgressViewModel(_installConfig, _bootstrap, _messageBoxService));
            _pages.Add(InstallWorkflowStep.NotifyHomeOS, new NotifyHomeOSViewModel(_installConfig, _messageBoxService));
            _pages.Add(InstallWorkflowStep.NotifyWebDAV, new NotifyWebDAVInstalledViewModel(_installConfig, _messageBoxService));
        }

        /// <summary>
        /// True only when Features includes the WebAdmin flag and the workflow is StepByStep or
        /// Modify. Advanced and ClientOnly never ask, so they go from ports straight to the
        /// summary.
        /// </summary>
        private bool AskCreateDatabase
        {
            get
            {
                return    _installConfig.Features.HasFlag(PAFeatureOptions.WebAdmin)
                       && (   _workflowType == InstallWorkflowType.StepByStep
                           || _workflowType == InstallWorkflowType.Modify);
            }
        }
    }
}
