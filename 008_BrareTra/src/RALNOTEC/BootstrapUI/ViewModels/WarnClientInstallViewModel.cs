/*
 * Warning page before a client install: Next stays disabled until WarningAccepted is set true, and
 * is disabled again when it is cleared.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class WarnClientInstallViewModel : BaseWizardViewModel
    {
        private bool _warningAccepted;

        public WarnClientInstallViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            CanMoveNext = false;
        }

        public bool WarningAccepted
        {
            get { return _warningAccepted; }
            set
            {
                // Set on every assignment, before the change notice, even if the value is
                // unchanged.
                CanMoveNext = value;
                ChangeNotifyProperty(ref _warningAccepted, value);
            }
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.WarnClientInstall; }
        }
    }
}
