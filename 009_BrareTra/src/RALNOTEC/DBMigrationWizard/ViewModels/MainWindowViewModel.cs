/*
 * Drives the wizard's main window: Initialize builds a fresh MigrationConfig and a WizardWorkflow
 * over the EngineMigrationService singleton, and the window's commands move through the workflow's
 * pages. CurrentPage and WizardSuccess are read from the workflow, and the workflow's CurrentPage
 * change is forwarded as this object's own notification. The constructor only creates the
 * commands, so Initialize must run before any page is used; until then CurrentPage is null and
 * every command guarded on it is disabled. Leaving is done by raising RequestExit for whatever
 * listens to it.
 */
using System.Windows;
using System;
using System.ComponentModel;

using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using NLog;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    class MainWindowViewModel : BaseViewModel, IShutdownHandler
    {

        #region Private members

        private RelayCommand _ExitCommand;
        private RelayCommand _InstallCommand;
        private RelayCommand _MoveNextCommand;
        private RelayCommand _MovePreviousCommand;
        private EventHandler _RequestExit;
        private MigrationConfig _Config;
        private WizardWorkflow _Workflow;
        private IMessageBoxService _MessageBoxService;

        #endregion

        #region Constructors
        public MainWindowViewModel(IMessageBoxService messageBoxService)
        {
            _MessageBoxService = messageBoxService;
            InitializeCommands();
        }

        public bool Initialize()
        {
            _Config = new MigrationConfig();
            // This object is passed to the workflow as its shutdown handler, so the workflow can
            // reach ExitWizard.
            _Workflow = new WizardWorkflow(_Config, EngineMigrationService.Instance, this, _MessageBoxService);
            // Without this subscription, bindings on CurrentPage would not update when the
            // workflow changes page.
            _Workflow.PropertyChanged += Workflow_PropertyChanged;
            return true;
        }

        #endregion

        #region Public Properties

        public BaseWizardViewModel CurrentPage
        {
            get
            {
                // The null-conditional covers calls made before Initialize has created the
                // workflow.
                return _Workflow?.CurrentPage;
            }
        }

        /// <summary>
        /// True once the migration has finished without failing.
        /// </summary>
        public bool WizardSuccess { get { return (CurrentPage as ExecuteMigrationViewModel)?.Succeeded == true; } }

        public RelayCommand ExitCommand
        {
            get
            {
                return this._ExitCommand;
            }
            private set
            {
                this._ExitCommand = value;
            }
        }
        
        public RelayCommand InstallCommand
        {
            get
            {
                return this._InstallCommand;
            }
            private set
            {
                this._InstallCommand = value;
            }
        }

        public RelayCommand MoveNextCommand
        {
            get
            {
                return this._MoveNextCommand;
            }
            private set
            {
                this._MoveNextCommand = value;
            }
        }

        public RelayCommand MovePreviousCommand
        {
            get
            {
                return this._MovePreviousCommand;
            }
            private set
            {
                this._MovePreviousCommand = value;
            }
        }

        #endregion

        /// <summary>
        /// Refresh runs on the new CurrentPage only when MoveNext reports that the workflow
        /// actually moved.
        /// </summary>
        public void MoveNextExecute()
        {
            // a page starts its work (the migration page: the migration) when it is shown
            if (_Workflow.MoveNext())
                CurrentPage.Refresh();
        }

        public void MovePreviousExecute()
        {
            _Workflow.MovePrevious();
        }

        #region IShutdownHandler

        public event EventHandler RequestExit
        {
            add { this._RequestExit += value; }
            remove { this._RequestExit -= value; }
        }

        public void ExitWizard()
        {
            _RequestExit?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Events

        private void Workflow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CurrentPage is forwarded; other workflow property changes are not passed on.
            if (e.PropertyName == "CurrentPage")
                NotifyProperty("CurrentPage");
        }

        public override bool HandleWindowClosing()
        {
            return true;
        }

        #endregion

        #region Private Members

        private void InitializeCommands()
        {
            // Exit has no guard, so it is available on every page, the migration page included.
            ExitCommand = new RelayCommand(ExitWizard);
            // Install is the only forward move from JobOptions, since MoveNext is disabled there;
            // on the Migrate page neither command moves forward.
            InstallCommand = new RelayCommand(InstallCommand_Execute, () => CurrentPage != null && CurrentPage.Step == WizardStep.JobOptions);
            MoveNextCommand = new RelayCommand(MoveNextExecute, () => CurrentPage != null && CurrentPage.Step != WizardStep.JobOptions && CurrentPage.Step != WizardStep.Migrate);
            // Going back depends on each page's own CanRetreat.
            MovePreviousCommand = new RelayCommand(MovePreviousExecute, () => CurrentPage != null && CurrentPage.CanRetreat());
        }

        /// <summary>
        /// Moving forward from JobOptions runs the next page's Refresh, which on
        /// ExecuteMigrationViewModel starts the migration.
        /// </summary>
        private void ExecuteMigration()
        {
            MoveNextExecute();
        }

        private void InstallCommand_Execute()
        {
            ExecuteMigration();
        }
        #endregion
    }
}
