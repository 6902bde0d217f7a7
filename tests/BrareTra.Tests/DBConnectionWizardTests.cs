/*
 * Drives the database connection setup through DatabaseService, the static DBConnWizard members
 * and the wizard view models, using SQLite files in a temporary folder per test. NewConfig returns
 * settings whose server name is that folder and whose connect path lies inside it. StartPage
 * reports which page the wizard opens on for those settings, and also assigns the static
 * DBConnWizard.Settings. SavedConnection reads back the connection file the setup writes under the
 * connect path. The tests cover creating a new database, first-time setup through the login page,
 * the administrator check before a password change, and upgrades.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DBConnectionWizard.Models;
using BrareTra.RALNOTEC.DBConnectionWizard.ViewModels;
using BrareTra.RALNOTEC.DBConnectionWizard.Wizards;
using BrareTra.Setup.Engines;
using DbMaint.Models;
using DbMaint.Services;
using DbMaint.UI;
using Xunit;

namespace BrareTra.Tests
{
    public class DBConnectionWizardTests
    {
        class NoMessages : IMessageService
        {
            /// <summary>
            /// Any message the service tries to show throws with its text, so the test fails
            /// visibly instead of waiting on a dialog.
            /// </summary>
            public MessageBoxResult ShowMessage(string message, MessageBoxButton buttons = MessageBoxButton.OK) { throw new InvalidOperationException(message); }
        }

        static DatabaseSettings NewConfig()
        {
            // The folder is not created here; the upgrade test creates it itself before making the
            // database file.
            string folder = Path.Combine(Path.GetTempPath(), "dbwizard-" + Guid.NewGuid().ToString("N"));
            // For SQLite the server name serves as the directory that holds the database file, as
            // the saved connection string in the first-time test shows.
            return new DatabaseSettings { ServerName = folder, DatabaseName = "PAINFINITE", ConnectPath = Path.Combine(folder, "connect") };
        }

        /// <summary>
        /// The page the interactive wizard (its main window) starts at for the database.
        /// </summary>
        static WizardStep StartPage(DatabaseSettings settings, bool firstTimeInstall)
        {
            // The view model is discarded right away, so its constructor must report its first
            // page through PageShown; if no page is shown, shown stays null and .Step throws.
            WizardPage shown = null;
            DBConnWizard.Settings = settings;
            new WizardViewModel(settings, new WizardContext { FirstTimeInstall = firstTimeInstall, PageShown = page => shown = page }, DBConnWizard.Database);
            return shown.Step;
        }

        static string SavedConnection(DatabaseConfig config)
        {
            var saved = new ConnectionInfo();
            // Returns null when the file cannot be loaded, so a missing file fails the comparison
            // just as a different string does.
            return saved.Load(Path.Combine(config.ConnectPath, "pa7connect.xml")) ? saved.ConnectionString : null;
        }

        [Fact]
        public void NewDatabaseIsCreatedTestedAndItsConnectionSaved()
        {
            var config = NewConfig();
            var service = new DatabaseService(new NoMessages());
            // The folder holds no database yet, so connecting fails.
            Assert.False(service.CanConnect(config));

            Assert.True(service.CreateDatabase(config));

            Assert.True(service.IsValidDatabase(config));
            Assert.False(service.NeedsUpgrade(config));
            var saved = new ConnectionInfo();
            // Creating the database also writes the connection file under ConnectPath.
            Assert.True(saved.Load(Path.Combine(config.ConnectPath, "pa7connect.xml")));
            Assert.Equal(config.ConnectionString, saved.ConnectionString);
            Assert.Equal("System.Data.SQLite", saved.ProviderName);
            // A second create on an existing database fails.
            Assert.False(service.CreateDatabase(config));
        }

        [Fact]
        public void FirstTimeSetupCreatesTheDatabaseOnTheConnectionPage()
        {
            var settings = NewConfig();
            // On a first-time install, the wizard opens on the database name page.
            Assert.Equal(WizardStep.DatabaseName, StartPage(settings, true));
            var wizard = new DBMaintenance.WizardViewModel(new DBMaintenance.Data.WizardContext { Settings = settings, Database = DBConnWizard.Database });
            bool quit = false;
            wizard.QuitRequested += (sender, e) => quit = true;
            // The maintenance wizard starts on the SQL login page, whose server name comes from
            // the settings' folder.
            var page = (DBMaintenance.SqlLoginInfoPage)wizard.CurrentPage;
            string folder = page.ServerName;

            // a server is required
            page.ServerName = "";
            // An empty server name keeps Next disabled.
            Assert.False(wizard.CanMoveNext);
            page.ServerName = folder;
            // The name differs from the one in the settings; the saved connection string below
            // shows which one was used.
            page.DatabaseName = "Accounting";
            ((System.Windows.Input.ICommand)wizard.MoveNextCommand).Execute(null);

            // Next on this page creates the database and ends the wizard through QuitRequested.
            Assert.True(quit);
            Assert.True(DBConnWizard.Database.IsValidDatabase(settings));
            // The saved string points at Accounting.db in the folder and sets FailIfMissing, so a
            // later open fails on a missing file instead of creating an empty one.
            Assert.Equal("Data Source=" + Path.Combine(folder, "Accounting.db") + ";FailIfMissing=True", SavedConnection(settings));
        }

        [Fact]
        public void AdministratorGateBeforeTheDatabasePasswordChanges()
        {
            var settings = NewConfig();
            Assert.True(DBConnWizard.Database.CreateDatabase(settings, false));
            // Inserts an active admin user with an encoded password for the administrator check to
            // read.
            Assert.True(DBConnWizard.Database.RunScript(settings, "INSERT INTO User (UserName, IsActive, Password, DateModified, SecurityProfileId) VALUES ('admin', 1, '" +
                BrareTra.RALNOTEC.DataLayer.PasswordEncoder.Encode("secret") + "', CURRENT_TIMESTAMP, 1)"));
            // With an existing database and no first-time install, the wizard opens on the admin
            // credentials page.
            Assert.Equal(WizardStep.AdminCredentials, StartPage(settings, false));

            // Only the password matters here; the empty user name just lets NetworkCredential
            // produce a SecurePassword.
            Assert.False(LoginHelper.CheckAdminPassword(new NetworkCredential("", "wrong").SecurePassword));
            Assert.True(LoginHelper.CheckAdminPassword(new NetworkCredential("", "secret").SecurePassword));
            Assert.True(DatabaseOps.ChangeDatabasePassword(new NetworkCredential("", "n3w").SecurePassword));
            // Changing the password leaves the saved connection string matching the settings.
            Assert.Equal(settings.ConnectionString, SavedConnection(settings));
        }

        [Fact]
        public void DatabaseWithoutVersionIsUpgraded()
        {
            var config = NewConfig();
            var service = new DatabaseService(new NoMessages());
            // CreateFile needs the folder to exist already.
            Directory.CreateDirectory(config.ServerName);
            System.Data.SQLite.SQLiteConnection.CreateFile(config.DatabaseFile);
            // Running the schema script on the empty file gives a database that still needs an
            // upgrade.
            Assert.True(service.RunScript(config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql"))));
            Assert.True(service.NeedsUpgrade(config));

            int upgradedTo;
            Assert.True(service.UpgradeDatabase(config, out upgradedTo));

            // UpgradeDatabase reports the version it reached through the out parameter, which must
            // equal RequiredVersion.
            Assert.Equal(DatabaseService.RequiredVersion, upgradedTo);
            Assert.False(service.NeedsUpgrade(config));
        }

        [Fact]
        public void UpgradeWizardAsksTheDatabasePasswordThenUpgrades()
        {
            var settings = NewConfig();
            settings.Action = MaintenanceAction.UpgradeDatabase;
            Assert.True(DBConnWizard.Database.CreateDatabase(settings, false));
            // Setting user_version to 0 marks the database as outdated, so the wizard opens on the
            // password page and reports upgrades as available.
            Assert.True(DBConnWizard.Database.RunScript(settings, "PRAGMA user_version = 0", null, false));
            Assert.Equal(WizardStep.PAPassword, StartPage(settings, false));
            Assert.True(DBConnWizard.UpgradesAvailable);

            // AskPAPassword, ChangePAPassword and UpgradeHDB
            UpdateSysInfoHelper.SetPAPassword("");
            // This must succeed before the upgrade runs; it starts from the empty password set
            // just above.
            Assert.True(UpdateSysInfoHelper.UpdateDatabasePasswordCipherText_During_Upgrade(new NetworkCredential("", "n3w").SecurePassword));
            Assert.True(DatabaseOps.UpgradeDatabase());

            // After the upgrade, no further upgrade is needed and the saved connection string is
            // unchanged.
            Assert.False(DBConnWizard.Database.NeedsUpgrade(settings));
            Assert.Equal(settings.ConnectionString, SavedConnection(settings));
        }
    }
}
