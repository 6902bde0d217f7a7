/*
 * Backs a two-choice wizard page that picks between creating a new database and using an existing
 * one. Both bound properties read and write the single _createNew flag. Refresh loads the choice
 * from the shared InstallerConfig, and Validate copies it back and returns true, so this page
 * never blocks the move forward.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using BrareTra.RALNOTEC.BootstrapUI.Resources;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class AskCreateDatabaseViewModel : BaseWizardViewModel
    {
        private bool _createNew; //or use existing;
       
        public AskCreateDatabaseViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            this.CanMoveNext = true;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.AskCreateDatabase; }
        }

        /// <summary>
        /// Inverse view of the same flag, so setting either property to true clears the other.
        /// </summary>
        public bool UseExistingDatabase
        {
            get { return !_createNew; }
            set { ChangeNotifyProperty(ref _createNew, !value); }
        }

        public bool CreateNewDatabase
        {
            get { return _createNew; }
            set { ChangeNotifyProperty(ref _createNew, value); }
        }

        public override bool Validate()
        {
            _installConfig.CreateDatabase = _createNew;
            return true;
        }

        public override void Refresh()
        {
            this.CreateNewDatabase = _installConfig.CreateDatabase;
        }
    }
}
