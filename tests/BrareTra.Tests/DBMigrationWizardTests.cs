using System;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using System.Windows;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DBMigrationWizard;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.DBMigrationWizard.ViewModels;
using Xunit;

namespace BrareTra.Tests
{
    [Collection("Database")]
    public class DBMigrationWizardTests
    {
        class Answers : IMessageBowelveFen
        {
            public string Shown;
            public MessageBoxResult Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image) { Shown = title; return MessageBoxResult.Yes; }
        }

        static string Execute(string connectionString, string sql)
        {
            using (var connection = new SQLiteConnection(connectionString))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        static void Press(System.Windows.Input.ICommand button)
        {
            Assert.True(button.CanExecute(null));
            button.Execute(null);
        }

        /// <summary>
        /// Walks the wizard's pages as the main window does, with a PA6 database on SQLite (Access and
        /// SQL Server can't be had here), and waits for the migration page to finish.
        /// </summary>
        static ExecuteMigrationViewModel Migrate(MainWindowViewModel wizard, string folder, string destination, string sourceSql, string password)
        {
            string source = "Data Source=" + Path.Combine(folder, "PA6.db");
            Execute(source, sourceSql);
            Assert.True(wizard.Initialize());
            ((SelectDBTypeViewModel)wizard.CurrentPage).DatabaseType = DatabaseType.Access;
            Press(wizard.MoveNextCommand);
            ((SelectAccessDBViewModel)wizard.CurrentPage).AccessDBPath = Path.Combine(folder, "PA6.mdb");
            Press(wizard.MoveNextCommand);
            Assert.Equal("System.Data.OleDb", wizard.CurrentPage.Config.SourceProviderName);
            ((SetPAPasswordViewModel)wizard.CurrentPage).PAPassword = new System.Net.NetworkCredential("", password).SecurePassword;
            Press(wizard.MoveNextCommand);
            Assert.Equal(WizardStep.JobOptions, wizard.CurrentPage.Step);

            // the destination is this installation's database, the source a SQLite file
            var config = wizard.CurrentPage.Config;
            config.DestinationProviderName = config.SourceProviderName = "System.Data.SQLite";
            config.DestinationConnectionString = destination;
            config.SourceConnectionString = source;
            Press(wizard.InstallCommand);
            var migrate = (ExecuteMigrationViewModel)wizard.CurrentPage;
            Assert.True(SpinWait.SpinUntil(() => migrate.Description != "Migrating the database...", TimeSpan.FromSeconds(60)));
            return migrate;
        }

        [Fact]
        public void LegacyDatabaseIsMigratedThroughTheWizardPages()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dbmigration-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // the destination is the database the core library's services use
            using (new SchemaDatabase())
            {
                string destination = "Data Source=" + AppDomain.CurrentDomain.GetData("DataDirectory") + "BrareTra.test.db";
                var answers = new Answers();
                var wizard = new MainWindowViewModel(answers);
                var exited = new ManualResetEventSlim();
                wizard.RequestExit += (sender, e) => exited.Set();

                var migrate = Migrate(wizard, folder, destination, "CREATE TABLE PageSizes (ID INTEGER PRIMARY KEY, Description NVARCHAR(50), Width INT, Height INT); " +
                    "INSERT INTO PageSizes VALUES (3, 'Letter', 216, 279), (7, 'A4', 210, 297); " +
                    "CREATE TABLE Users (ID INTEGER PRIMARY KEY, Name NVARCHAR(50), PIN NVARCHAR(10), CardNumber NVARCHAR(50), EmployeeID NVARCHAR(20)); " +
                    "INSERT INTO Users VALUES (12, 'jsmith', '4711', 'C0FFEE', 'E-17')", "s3cret");

                Assert.True(exited.Wait(TimeSpan.FromSeconds(60)), migrate.Description);
                Assert.Equal("Migration Done", answers.Shown);
                Assert.True(wizard.WizardSuccess);
                Assert.Equal("A4", Execute(destination, "SELECT Description FROM PaperSize WHERE Width = 210 AND Height = 297 AND ListPosition = 2"));
                Assert.Equal("2", Execute(destination, "SELECT COUNT(*) FROM PaperSize"));
                Assert.Equal("1", Execute(destination, "SELECT NewId FROM TM_PaperSizes WHERE OldId = 3"));
                Assert.Equal(2, migrate.MigrateStepCount);

                // the legacy user, its new id mapped, signs in with its card and the wizard's password
                int userId = int.Parse(Execute(destination, "SELECT NewId FROM TM_Users WHERE OldId = 12"));
                var user = new UserService().GetByPINOrCardAndPassword("C0FFEE", "s3cret", false);
                Assert.Equal(userId, user.UserId);
                Assert.Equal("jsmith", user.NetworkName);
                Assert.Equal("4711", user.PIN);
                Assert.Equal("E-17", user.AccountNo);
            }
        }

        [Fact]
        public void FailedMigrationIsReported()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dbmigration-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var wizard = new MainWindowViewModel(new Answers());
            string destination = "Data Source=" + Path.Combine(folder, "BrareTra.db");
            Execute(destination, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql")));

            // a legacy database without users
            var migrate = Migrate(wizard, folder, destination, "CREATE TABLE PageSizes (ID INTEGER PRIMARY KEY, Description NVARCHAR(50), Width INT, Height INT)", "");

            Assert.StartsWith("The migration failed", migrate.Description);
            Assert.False(wizard.WizardSuccess);
        }
    }
}
