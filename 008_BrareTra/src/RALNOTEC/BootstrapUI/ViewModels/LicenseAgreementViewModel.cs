/*
 * View model for the license page: Next follows the value of AgreementAccepted, and Previous is
 * disabled and hidden.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;


namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{

    internal class LicenseAgreementViewModel : BaseWizardViewModel
    {
        private bool _agreementAccepted;

        public LicenseAgreementViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService) : base(installConfig, messageBoxService)
        {
            CanMoveNext = true;
            CanMovePrevious = false;
            ShowPrevious = false;
            // Runs after CanMoveNext = true above, so the page actually starts with Next disabled.
            AgreementAccepted = false;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.LicenseAgreement; }
        }

        public bool AgreementAccepted
        {
            get { return _agreementAccepted; }
            set
            {
                // CanMoveNext is set on every assignment, even when the value is unchanged.
                CanMoveNext = value;
                ChangeNotifyProperty(ref _agreementAccepted, value);
            }
        }

    }
}
