/*
 * Informational page for the NotifyHomeOS step: it takes no input, enables Next at once, and keeps
 * the base Validate, which always returns true.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class NotifyHomeOSViewModel : BaseWizardViewModel
    {
        public NotifyHomeOSViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            CanMoveNext = true;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.NotifyHomeOS; }
        }
    }
}
