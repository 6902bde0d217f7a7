/*
 * Edits the IIS HTTP and SSL ports as text, seeded from the config. Validate checks them through
 * the base model validation against the Range attributes and rejects identical values. Only then
 * does it store both as ushort and rebuild the default client URL.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using Resx = BrareTra.RALNOTEC.BootstrapUI.Resources.SetHTTPPorts;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class SetHTTPPortsViewModel : BaseWizardViewModel
    {
        public SetHTTPPortsViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            HttpPort = installConfig.IISOptions.HttpPort.ToString();
            SSLPort = installConfig.IISOptions.SSLPort.ToString();
            CanMoveNext = true;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.SetHTTPPorts; }
        }

        public override bool Validate()
        {
            var result = false;

            // ValidateModel and HasErrors come from the base view model.
            ValidateModel();

            if (HasErrors)
            {
                ShowMessage(Resx.InvalidPort, System.Windows.MessageBoxButton.OK);
            }
            else if (HttpPort == SSLPort)
            {
                ShowMessage(Resx.InvalidDuplicatePort, System.Windows.MessageBoxButton.OK);
            }
            else
            {
                _installConfig.IISOptions.HttpPort = Convert.ToUInt16(HttpPort);
                _installConfig.IISOptions.SSLPort = Convert.ToUInt16(SSLPort);
                // Runs after both ports are stored, so anything it derives from the ports sees the
                // new values.
                _installConfig.BuildDefaultClientUrl();
                result = true;
            }

            return result;
        }

        [Range(1, 65535)]
        public string HttpPort { get; set; }

        [Range(1, 65535)]
        public string SSLPort { get; set; }
    }
}
