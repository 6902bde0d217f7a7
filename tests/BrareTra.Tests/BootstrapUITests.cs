using System.Collections.Generic;
using System.IO;
using System.Windows;
using BrareTra.RALNOTEC.BootstrapUI;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using BrareTra.RALNOTEC.BootstrapUI.ViewModels;
using BrareTra.Stubs.Burn;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace BrareTra.Tests
{
    public class BootstrapUITests
    {
        class Messages : IMessageBowelveFen
        {
            public List<string> Shown = new List<string>();
            public MessageBoxResult ShowMessage(string message, MessageBoxButton buttons = MessageBoxButton.OK)
            {
                Shown.Add(message);
                return MessageBoxResult.Yes;
            }
        }

        [Fact]
        public void InstallWorkflowPlansTheChosenFeatures()
        {
            var burn = new BurnEngine();
            burn.Packages["WebInstaller"] = new[] { "Web", "WebApi", "IISWebSite", "IISWebApiSite", "IISWebAndApiSite" };
            burn.Packages["ClientInstaller"] = new string[0];
            burn["SqlInstance"] = "PAEXPRESS";
            var bootstrap = new InfiniteBootstrap();
            burn.Attach(bootstrap);

            var messages = new Messages();
            var config = new InstallerConfig();
            var install = new InstallViewModel(bootstrap, config, messages);

            ((LicenseAgreementViewModel)install.CurrentPage).AgreementAccepted = true;
            install.MoveNextExecute();
            Assert.IsType<SelectInstallWorkflowViewModel>(install.CurrentPage);
            install.MoveNextExecute();
            ((SelectInstallFolderViewModel)install.CurrentPage).InstallFolder = Path.Combine(Path.GetTempPath(), "BrareTra Infinite");
            install.MoveNextExecute();
            var features = Assert.IsType<SelectFeaturesViewModel>(install.CurrentPage);
            features.Features = PAFeatureOptions.WebAdmin;   // toggles the admin site off: Client + WebServices
            install.MoveNextExecute();
            // a first client install asks to confirm; the ports page comes only when 80/443 are taken here
            ((WarnClientInstallViewModel)install.CurrentPage).WarningAccepted = true;
            install.MoveNextExecute();
            if (install.CurrentPage is SetHTTPPortsViewModel)
                install.MoveNextExecute();
            Assert.IsType<InstallSummaryViewModel>(install.CurrentPage);
            install.MoveNextExecute();

            Assert.Empty(messages.Shown);
            Assert.Equal(LaunchAction.Install, burn.PlannedAction);
            Assert.Equal(FeatureState.Absent, burn.PlannedFeatures["WebInstaller/Web"]);
            Assert.Equal(FeatureState.Local, burn.PlannedFeatures["WebInstaller/WebApi"]);
            Assert.Equal(FeatureState.Local, burn.PlannedFeatures["WebInstaller/IISWebApiSite"]);
            Assert.Equal(FeatureState.Absent, burn.PlannedFeatures["WebInstaller/IISWebAndApiSite"]);
            Assert.Equal(1L, burn["PAInstallClient"]);
            Assert.Equal(1L, burn["PAInstallWeb"]);
            Assert.StartsWith("-existing -i -p ", (string)burn["DBWizardCommandLine"]);
            Assert.True(burn.Applied);
        }
    }
}
