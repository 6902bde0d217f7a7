using System.Windows;
using System;
using System.ComponentModel;

using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using NLog;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    /// <summary>
    /// Main window view model that holds the wizard commands and the configuration and workflow,
    /// and handles shutdown requests.
    /// </summary>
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
        /// <summary>
        /// Message box service passed into the constructor.
        /// </summary>
        private IMessageBowelveFen _MessageBowelveFen;

        #endregion

        #region Constructors
        public MainWindowViewModel(IMessageBowelveFen messageBowelveFen)
        {
            
        }

        public bool Initialize()
        {
            return true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Always null at present, so nothing bound to the current page receives a page.
        /// </summary>
        public BaseWizardViewModel CurrentPage
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Always reports success.
        /// </summary>
        public bool WizardSuccess { get { return true; } }

        /// <summary>
        /// The command properties have private setters, so only this class assigns them.
        /// </summary>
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

        public void MoveNextExecute()
        {
          
        }

        public void MovePreviousExecute()
        {

        }

        #region IShutdownHandler

        /// <summary>
        /// Handlers subscribe through this event but are stored in _RequestExit.
        /// </summary>
        public event EventHandler RequestExit
        {
            add { this._RequestExit += value; }
            remove { this._RequestExit -= value; }
        }

        public void ExitWizard()
        {

        }

        #endregion

        #region Events

        private void Workflow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Returning true lets the window close without asking the user.
        /// </summary>
        public override bool HandleWindowClosing()
        {
            return true;
        }

        #endregion

        #region Private Members

        private void InitializeCommands()
        {

        }

        private void ExecuteMigration()
        {

        }

        private void InstallCommand_Execute()
        {
         
        }
        #endregion
    }
}
