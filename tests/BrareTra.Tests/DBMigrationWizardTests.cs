using System;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using System.Windows;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DBMigrationWizard;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.DBMigrationWizard.ViewModels;
using Xunit;

namespace BrareTra.Tests
{
    public class DBMigrationWizardTests
    {
        class Answers : IMessageBowelveFen, IShutdownHandler
        {
            public string Shown;
            public readonly ManualResetEventSlim Exited = new ManualResetEventSlim();
            public MessageBoxResult Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image) { Shown = title; return MessageBoxResult.Yes; }
            public event EventHandler RequestExit;
            public void ExitWizard() { Exited.Set(); }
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

        [Fact]
        public void LegacyDatabaseIsMigratedThroughTheWizardPages()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dbmigration-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string source = "Data Source=" + Path.Combine(folder, "PA6.db");
            string destination = "Data Source=" + Path.Combine(folder, "BrareTra.db");
            Execute(source, "CREATE TABLE PageSizes (ID INTEGER PRIMARY KEY, Description NVARCHAR(50), Width INT, Height INT); " +
                "INSERT INTO PageSizes VALUES (3, 'Letter', 216, 279), (7, 'A4', 210, 297)");
            Execute(destination, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql")));
            string connectFile = Path.Combine(folder, "pa7connect.xml");
            Assert.True(new ConnectionInfo { ConnectionString = destination, ProviderName = "System.Data.SQLite" }.Save(connectFile));
            var config = new MigrationConfig(connectFile);
            var answers = new Answers();
            var wizard = new WizardWorkflow(config, EngineMigrationService.Instance, answers, answers);

            ((SelectDBTypeViewModel)wizard.CurrentPage).DatabaseType = DatabaseType.Access;
            Assert.True(wizard.MoveNext());
            ((SelectAccessDBViewModel)wizard.CurrentPage).AccessDBPath = Path.Combine(folder, "PA6.mdb");
            Assert.True(wizard.MoveNext());
            Assert.Equal("System.Data.OleDb", config.SourceProviderName);
            Assert.True(wizard.MoveNext());
            Assert.True(wizard.MoveNext());
            Assert.Equal(WizardStep.Migrate, wizard.CurrentPage.Step);

            // Access (Jet) can't be read here: the legacy database is SQLite
            config.SourceProviderName = "System.Data.SQLite";
            config.SourceConnectionString = source;
            var migrate = (ExecuteMigrationViewModel)wizard.CurrentPage;
            migrate.Refresh();

            Assert.True(answers.Exited.Wait(TimeSpan.FromSeconds(60)), migrate.Description);
            Assert.Equal("Migration Done", answers.Shown);
            Assert.Equal("A4", Execute(destination, "SELECT Description FROM PaperSize WHERE Width = 210 AND Height = 297 AND ListPosition = 2"));
            Assert.Equal("2", Execute(destination, "SELECT COUNT(*) FROM PaperSize"));
            Assert.Equal("1", Execute(destination, "SELECT NewId FROM TM_PaperSizes WHERE OldId = 3"));
            Assert.Equal(2, migrate.MigrateStepCount);
        }
    }
}
