/*
 * Names the kinds of install workflow and the steps a workflow can show.
 */
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.BootstrapUI.Models;

namespace BrareTra.RALNOTEC.BootstrapUI
{
    enum InstallWorkflowType
    {
        Simple,
        Advanced,
        StepByStep,
        ClientOnly,
        Modify
    }

    /// <summary>
    /// Neither enum sets explicit values, so each member's number is its position counting from
    /// zero.
    /// </summary>
    enum InstallWorkflowStep
    {
        LicenseAgreement,
        SelectStrategy,
        SelectInstallFolder,
        SelectFeatures,
        WarnClientInstall,
        SetHTTPPorts,
        AskCreateDatabase,
        AskInstallSQLExpress,
        AskClientUrl,
        InstallSummary,
        ModifyInstallSummary,
        ConfirmUninstall,
        InstallProgress,
        NotifyHomeOS,
        NotifyWebDAV
    }
}
