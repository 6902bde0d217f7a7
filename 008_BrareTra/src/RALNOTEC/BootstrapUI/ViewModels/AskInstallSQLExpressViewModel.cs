/*
 * Backs the wizard page that chooses between installing SQL Express and using an existing SQL
 * install, keeping both options as two views of one flag. The constructor and Refresh read
 * InstallerConfig.UseSqlExpress. Validate writes the flag back and always returns true, so this
 * page never stops the wizard.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using BrareTra.RALNOTEC.BootstrapUI.Resources;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class AskInstallSQLExpressViewModel : BaseWizardViewModel
    {
        private bool _installSQLExpress;
       

        public AskInstallSQLExpressViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            this.CanMoveNext = true;
            this.InstallSQLExpress = _installConfig.UseSqlExpress;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.AskInstallSQLExpress; }
        }

        public bool InstallSQLExpress
        {
            get { return _installSQLExpress; }
            set { ChangeNotifyProperty(ref _installSQLExpress, value); }
        }

        /// <summary>
        /// Negated view of _installSQLExpress, so setting it to true clears InstallSQLExpress.
        /// </summary>
        public bool UseExistingSQLInstall
        {
            get { return !_installSQLExpress; }
            set { ChangeNotifyProperty(ref _installSQLExpress, !value); }
        }

        public override bool Validate()
        {
            _installConfig.UseSqlExpress = _installSQLExpress;
            return true;
        }

        public override void Refresh()
        {
            this.InstallSQLExpress = _installConfig.UseSqlExpress;
        }
    }
}
