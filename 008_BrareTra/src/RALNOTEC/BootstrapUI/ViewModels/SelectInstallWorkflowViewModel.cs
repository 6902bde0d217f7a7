/*
 * Chooses the install workflow type. The choice is edited on a local copy taken from the shared
 * InstallWorkflow, and is written back to it only when Validate runs, which always accepts.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class SelectInstallWorkflowViewModel : BaseWizardViewModel
    {
        private InstallWorkflowType _workflowType;
        InstallWorkflow _workflow;

        public SelectInstallWorkflowViewModel(InstallerConfig installConfig, InstallWorkflow workflow, IMessageBoxService messageBoxService) 
            : base(installConfig, messageBoxService)
        {
            _workflowType = workflow.Type;
            _workflow = workflow;
            CanMoveNext = true;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.SelectStrategy; }
        }

        public InstallWorkflowType WorkflowType
        {
            get { return _workflowType; }
            set { ChangeNotifyProperty(ref _workflowType, value); }
        }

        public override bool Validate()
        {
            // Until this line runs, the shared workflow keeps its earlier type, whatever the page
            // shows.
            _workflow.Type = WorkflowType;
            return true;
        }
    }
}
