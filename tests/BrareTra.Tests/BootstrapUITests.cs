/*
 * Drives the installer wizard's view model through its pages against a BurnEngine, then checks
 * what it planned with that engine: the launch action, each package feature's state and the
 * variables it set. StartToFeatures seeds the engine's packages and the SqlInstance variable,
 * attaches a new InfiniteBootstrap, builds the InstallViewModel with a message recorder and steps
 * through the license, workflow and folder pages. AcceptClientWarning then passes the client
 * warning page. Each test calls them in that order and then advances through the remaining pages,
 * so the install field is only set once StartToFeatures has run.
 */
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
        /// <summary>
        /// Records every message the view model would show and answers Yes to each, so a prompt
        /// never stops the walk and tests can assert that nothing was shown.
        /// </summary>
        class Messages : IMessageBoxService
        {
            public List<string> Shown = new List<string>();
            public MessageBoxResult ShowMessage(string message, MessageBoxButton buttons = MessageBoxButton.OK)
            {
                Shown.Add(message);
                return MessageBoxResult.Yes;
            }
        }

        readonly BurnEngine burn = new BurnEngine();
        readonly Messages messages = new Messages();
        /// <summary>
        /// Assigned by StartToFeatures and null before it runs, so AcceptClientWarning and every
        /// MoveNextExecute call in the tests depend on that call coming first.
        /// </summary>
        InstallViewModel install;

        /// <summary>Starts the wizard on the Burn stand-in and walks it to the feature page.</summary>
        SelectFeaturesViewModel StartToFeatures()
        {
            // Feature names of the web package; the planned states are read back under keys of the
            // form package/feature, for example WebInstaller/WebApi.
            burn.Packages["WebInstaller"] = new[] { "Web", "WebApi", "IISWebSite", "IISWebApiSite", "IISWebAndApiSite" };
            burn.Packages["ClientInstaller"] = new string[0];
            // The second test expects the database wizard's server argument to be the machine name
            // joined to this instance name.
            burn["SqlInstance"] = "PAEXPRESS";
            var bootstrap = new InfiniteBootstrap();
            // Attached before InstallViewModel receives the bootstrap, so the engine is wired in
            // from the wizard's first page.
            burn.Attach(bootstrap);
            install = new InstallViewModel(bootstrap, new InstallerConfig(), messages);

            ((LicenseAgreementViewModel)install.CurrentPage).AgreementAccepted = true;
            install.MoveNextExecute();
            Assert.IsType<SelectInstallWorkflowViewModel>(install.CurrentPage);
            // Takes the workflow page's default choice, which the asserts below expect to plan
            // LaunchAction.Install.
            install.MoveNextExecute();
            ((SelectInstallFolderViewModel)install.CurrentPage).InstallFolder = Path.Combine(Path.GetTempPath(), "BrareTra Infinite");
            install.MoveNextExecute();
            return Assert.IsType<SelectFeaturesViewModel>(install.CurrentPage);
        }

        /// <summary>First client install: the warning must be accepted; the ports page only shows when 80/443 are taken here.</summary>
        void AcceptClientWarning()
        {
            ((WarnClientInstallViewModel)install.CurrentPage).WarningAccepted = true;
            install.MoveNextExecute();
            if (install.CurrentPage is SetHTTPPortsViewModel)
                install.MoveNextExecute();
        }

        [Fact]
        public void InstallWorkflowPlansTheChosenFeatures()
        {
            var features = StartToFeatures();
            features.Features = PAFeatureOptions.WebAdmin;   // toggles the admin site off: Client + WebServices
            install.MoveNextExecute();
            AcceptClientWarning();
            Assert.IsType<InstallSummaryViewModel>(install.CurrentPage);
            // Moving past the summary page plans and applies, so only after this call can
            // PlannedAction, PlannedFeatures and Applied be read.
            install.MoveNextExecute();

            Assert.Empty(messages.Shown);
            Assert.Equal(LaunchAction.Install, burn.PlannedAction);
            // Admin site off: Web and the combined site are Absent, while the API and its IIS site
            // are Local.
            Assert.Equal(FeatureState.Absent, burn.PlannedFeatures["WebInstaller/Web"]);
            Assert.Equal(FeatureState.Local, burn.PlannedFeatures["WebInstaller/WebApi"]);
            Assert.Equal(FeatureState.Local, burn.PlannedFeatures["WebInstaller/IISWebApiSite"]);
            Assert.Equal(FeatureState.Absent, burn.PlannedFeatures["WebInstaller/IISWebAndApiSite"]);
            Assert.Equal(1L, burn["PAInstallClient"]);
            Assert.Equal(1L, burn["PAInstallWeb"]);
            // Only the prefix is fixed here; the rest of the command line is a path the wizard
            // computes.
            Assert.StartsWith("-existing -i -p ", (string)burn["DBWizardCommandLine"]);
            Assert.True(burn.Applied);
        }

        [Fact]
        public void NewDatabaseOnSqlExpressStartsTheDatabaseWizardQuietly()
        {
            StartToFeatures();
            // Leaves the feature page's default selection, which plans the combined IIS site as
            // Local, as checked below.
            install.MoveNextExecute();
            AcceptClientWarning();
            Assert.True(Assert.IsType<AskCreateDatabaseViewModel>(install.CurrentPage).CreateNewDatabase);
            install.MoveNextExecute();
            Assert.True(Assert.IsType<AskInstallSQLExpressViewModel>(install.CurrentPage).InstallSQLExpress);
            install.MoveNextExecute();
            // The first call leaves the SQL Express page and the second passes the summary page,
            // which plans.
            install.MoveNextExecute();

            Assert.Equal(1L, burn["SqlInstall"]);
            Assert.Equal(1L, burn["RunDBMaintWizard"]);
            string password = (string)burn["SqlSAPassword"];
            // Sixteen characters: eight uppercase letters or digits 1 to 9, then eight lowercase
            // letters or digits 1 to 9, with at least one uppercase, one lowercase and one digit
            // overall. The password is random, so only its shape is checked.
            Assert.Matches("^(?=.*[A-Z])(?=.*[a-z])(?=.*[1-9])[A-Z1-9]{8}[a-z1-9]{8}$", password);
            // The expected line reuses the generated password and the DBWizardConnectPath variable
            // the wizard set, so what it fixes is the flag order, the database name and the sa
            // login.
            Assert.Equal(string.Format(@"-create -i -q -s {0}\PAEXPRESS -d PAINFINITE -lu sa -lp {1} -p ""{2}""", System.Environment.MachineName, password, burn["DBWizardConnectPath"]),
                burn["DBWizardCommandLine"]);
            Assert.Equal(FeatureState.Local, burn.PlannedFeatures["WebInstaller/IISWebAndApiSite"]);
            Assert.Empty(messages.Shown);
        }
    }
}
