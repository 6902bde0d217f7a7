using System;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Models
{
    /// <summary>
    /// The pages the interactive wizard starts at.
    /// </summary>
    internal enum WizardStep
    {
        DatabaseName,
        AdminCredentials,
        PAPassword
    }

    /// <summary>
    /// A page of the wizard: its step and the caption the main window shows above it.
    /// </summary>
    internal class WizardPage
    {
        public WizardStep Step { get; set; }

        public string Title { get; set; }
    }

    /// <summary>
    /// Where the wizard runs: whether the installation has no database yet, and who shows a page.
    /// </summary>
    internal class WizardContext
    {
        public bool FirstTimeInstall { get; set; }

        public Action<WizardPage> PageShown { get; set; }
    }
}
