/*
 * Wizard page for picking the Access database file. The Browse command opens the file service's
 * dialog filtered to .mdb files, and the service's SelectedFilesChanged event copies the first
 * selected path into AccessDBPath. Validate refuses an empty path and otherwise writes the OLE DB
 * provider name and a Jet connection string built from that path into the shared Config.
 */
using Microsoft.Win32;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using System;

namespace BrareTra.RALNOTEC.DBMigrationWizard.ViewModels
{
    class SelectAccessDBViewModel : BaseWizardViewModel
    {
        #region Commands

        private RelayCommand _BrowseCommand;

        #endregion

        #region Services

        private ISelectFileService _FileService;

        #endregion

        #region Properties

        private string _AccessDBPath;

        #endregion

        public SelectAccessDBViewModel(ISelectFileService fileService)
        {
            _FileService = fileService;
            // The page learns the chosen file only through this event; BrowseExecute does not read
            // the dialog's result.
            _FileService.SelectedFilesChanged += SelectFileService_SelectedFilesChanged;
            InitializeCommands();
        }

        #region Public Properites

        public override WizardStep Step
        {
            get
            {
                return WizardStep.AccessDatabase;
            }
        }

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
            _FileService.ShowDialog("Access database (*.mdb)|*.mdb");
        }

        /// <summary>
        /// The chosen file becomes the source of the migration.
        /// </summary>
        public override bool Validate()
        {
            // A null or empty path keeps the wizard on this page and leaves Config unchanged.
            if (string.IsNullOrEmpty(AccessDBPath))
                return false;
            Config.SourceProviderName = "System.Data.OleDb";
            // For example, the path C:\data\old.mdb gives "Provider=Microsoft.Jet.OLEDB.4.0;Data
            // Source=C:\data\old.mdb".
            Config.SourceConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + AccessDBPath;
            return true;
        }

        private void InitializeCommands()
        {
            BrowseCommand = new RelayCommand(BrowseExecute);
        }

        #region Events

        private void SelectFileService_SelectedFilesChanged(object sender, EventArgs e)
        {
            // Only the first file counts; an empty selection sets the path to null, so Validate
            // then fails.
            AccessDBPath = _FileService.SelectedFiles.Length > 0 ? _FileService.SelectedFiles[0] : null;
        }

        #endregion
    }
}
