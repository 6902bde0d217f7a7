using Microsoft.Win32;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using System;

namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    /// <summary>
    /// Wizard page where the user picks the Access database file to migrate from.
    /// </summary>
    class SelectAccessDBViewModel : BaseWizardViewModel
    {
        #region Commands

        private RelayCommand _BrowseCommand;

        #endregion

        #region Services

        /// <summary>
        /// File selection service; its SelectedFilesChanged event is handled below.
        /// </summary>
        private ISelectFileService _FileService;

        #endregion

        #region Properties

        private string _AccessDBPath;

        #endregion

        #region Public Properites

        public override WizardStep Step
        {
            get
            {
                return WizardStep.AccessDatabase;
            }
        }

        /// <summary>
        /// Path of the chosen Access file; assigning it raises a change notification for the bound
        /// view.
        /// </summary>
        public string AccessDBPath
        {
            get
            {
                return this._AccessDBPath;
            }
            set
            {
                this._AccessDBPath = value;
                this.NotifyPropertyChanged(() => this.AccessDBPath);
            }
        }

        /// <summary>
        /// Private setter, so only this class assigns the browse command.
        /// </summary>
        public RelayCommand BrowseCommand
        {
            get
            {
                return this._BrowseCommand;
            }
            private set
            {
                this._BrowseCommand = value;
            }
        }

        #endregion

        public void BrowseExecute()
        {
        
        }

        /// <summary>
        /// Always passes, even when no path has been chosen.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        private void InitializeCommands()
        {

        }

        #region Events

        private void SelectFileService_SelectedFilesChanged(object sender, EventArgs e)
        {
           
        }

        #endregion
    }
}
