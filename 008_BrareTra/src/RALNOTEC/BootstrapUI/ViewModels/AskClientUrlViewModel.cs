/*
 * Holds the client address the user types on one wizard page and checks it before the wizard moves
 * on. The constructor seeds the text from the shared InstallerConfig. Refresh relabels the next
 * button depending on whether only the client is installed. Validate tests the text, may ask a
 * yes/no confirmation, and only then writes the text back into the same config object.
 */
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using System;
using System.Windows;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    class AskClientUrlViewModel : BaseWizardViewModel
    {
        private string _clientUrl;


        public AskClientUrlViewModel(InstallerConfig installConfig, IMessageBoxService messageBoxService)
            : base(installConfig, messageBoxService)
        {
            this.ClientUrl = installConfig.ClientUrl;
            // Next stays enabled because the address is judged in Validate, not while the user
            // types.
            this.CanMoveNext = true;
        }

        public override InstallWorkflowStep Step
        {
            get { return InstallWorkflowStep.AskClientUrl; }
        }

        public string ClientUrl
        {
            get { return _clientUrl; }
            set { ChangeNotifyProperty(ref _clientUrl, value); }
        }
       
        public override void Refresh()
        {
            // A client-only install ends on this page, so the next button shows the install label
            // instead.
            if (_installConfig.ClientOnlyInstall)
                NextLabel = Resources.Wizard.InstallButton;
            else
                NextLabel = Resources.Wizard.NextButton;
        }

        public override bool Validate()
        {
            bool success = false;
            if (!string.IsNullOrEmpty(ClientUrl))
            {
                string testUri = ClientUrl;
                if (!ClientUrl.StartsWith("https://") && !ClientUrl.StartsWith("http://"))
                {
                    testUri = $"https://{ClientUrl}/Services";
                }

                Uri clientUri;
                success = Uri.TryCreate(testUri, UriKind.Absolute, out clientUri);
                if (success)
                {
                   success = (clientUri.Scheme == Uri.UriSchemeHttps);

                }

                if (!success)
                    ShowMessage(Resources.AskClientUrl.InvalidUrl, MessageBoxButton.OK);
            }
            else
            {
                ShowMessage(Resources.AskClientUrl.InvalidUrl, MessageBoxButton.OK);
            }

            if(success && _installConfig.ClientOnlyInstall)
            {
                // Answering No here returns false as well, which keeps the user on this page.
                success = this.ShowMessage(Resources.Wizard.InstallClientOnlyVerify, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            }

            if (success)
            {
                // The text as typed is stored, not the expanded address that was tested.
                _installConfig.ClientUrl = ClientUrl;
            }
            return success;
        }
    }
}
