/*
 * Runs the database migration wizard end to end, with SQLite on both sides. Migrate fills a legacy
 * database file from SQL and walks the wizard's pages, setting each page's input and pressing
 * Next. On the job options page it overrides the provider names and connection strings so both
 * source and destination are SQLite, then presses Install and waits until the migration page's
 * description changes. Answers records the title of the last message box and always answers Yes.
 * Execute runs one SQL text and returns its scalar result as a string. One test migrates a sample
 * row of each legacy table and checks the destination; the other makes a row fail validation and
 * checks the reported failure.
 */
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
        class Answers : IMessageBoxService
        {
            /// <summary>
            /// Holds the title of the last message shown; the successful migration expects the
            /// completion title here.
            /// </summary>
            public string Shown;
            /// <summary>
            /// Always answers Yes, so every confirmation the wizard asks for is accepted.
            /// </summary>
            public MessageBoxResult Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image) { Shown = title; return MessageBoxResult.Yes; }
        }

        /// <summary>
        /// Opens a new connection on every call; a null or DBNull scalar comes back from
        /// Convert.ToString as an empty string.
        /// </summary>
        static string Execute(string connectionString, string sql)
        {
            using (var connection = new SQLiteConnection(connectionString))
            using (var command = new SQLiteCommand(sql, connection))
            {
                // Opening a connection without FailIfMissing creates the file, which is how
                // Migrate's source database comes into being.
                connection.Open();
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        static void Press(System.Windows.Input.ICommand button)
        {
            // Asserting CanExecute first means a page that would block Next fails the test here,
            // instead of the press doing nothing.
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
            // Creates and fills the source file before the wizard starts.
            Execute(source, sourceSql);
            Assert.True(wizard.Initialize());
            ((SelectDBTypeViewModel)wizard.CurrentPage).DatabaseType = DatabaseType.Access;
            // Choosing Access leads to the Access file page and sets the source provider to OleDb,
            // as checked after the next press.
            Press(wizard.MoveNextCommand);
            ((SelectAccessDBViewModel)wizard.CurrentPage).AccessDBPath = Path.Combine(folder, "PA6.mdb");
            Press(wizard.MoveNextCommand);
            Assert.Equal("System.Data.OleDb", wizard.CurrentPage.Config.SourceProviderName);
            ((SetPAPasswordViewModel)wizard.CurrentPage).PAPassword = new System.Net.NetworkCredential("", password).SecurePassword;
            // After the password page, the wizard is on the job options page.
            Press(wizard.MoveNextCommand);
            Assert.Equal(WizardStep.JobOptions, wizard.CurrentPage.Step);

            // the destination is this installation's database, the source a SQLite file
            var config = wizard.CurrentPage.Config;
            // Both providers are overwritten after the pages have set them, so the migration
            // itself reads and writes SQLite.
            config.DestinationProviderName = config.SourceProviderName = "System.Data.SQLite";
            config.DestinationConnectionString = destination;
            config.SourceConnectionString = source;
            Press(wizard.InstallCommand);
            var migrate = (ExecuteMigrationViewModel)wizard.CurrentPage;
            // The description leaves its in-progress text once the run ends, whether it succeeded
            // or failed; SpinUntil gives up after 60 seconds.
            Assert.True(SpinWait.SpinUntil(() => migrate.Description != "Migrating the database...", TimeSpan.FromSeconds(60)));
            return migrate;
        }

        /// <summary>
        /// The legacy (PA6) tables the migrators read, empty.
        /// </summary>
        const string LegacyTables = "CREATE TABLE PageSizes (ID INTEGER PRIMARY KEY, Description NVARCHAR(50), Width INT, Height INT); " +
            "CREATE TABLE Users (ID INTEGER PRIMARY KEY, Name NVARCHAR(50), PIN NVARCHAR(10), CardNumber NVARCHAR(50), EmployeeID NVARCHAR(20)); " +
            "CREATE TABLE Companies (ID INTEGER PRIMARY KEY, Name NVARCHAR(50), Code NVARCHAR(20), ADGuid NVARCHAR(50), ADIsGroup BIT, ADSuppress BIT, ADUseParent BIT, Blocked BIT, Description NVARCHAR(50), Hidden BIT, LoadLevelingIndex INT); " +
            "CREATE TABLE Computers (ID INTEGER PRIMARY KEY, Name NVARCHAR(50), LastTransaction DATETIME, CardNumber NVARCHAR(50), EmployeeID NVARCHAR(20), Location NVARCHAR(50), LoggingID INT, PIN NVARCHAR(10), SequenceNumber NVARCHAR(20)); " +
            "CREATE TABLE CustomFields (ID INTEGER PRIMARY KEY, Description NVARCHAR(50), FieldType INT, LoadLevelingIndex INT); " +
            "CREATE TABLE Applications (ID INTEGER PRIMARY KEY, Name NVARCHAR(50), Description NVARCHAR(50), TrackOptions INT); " +
            "CREATE TABLE PrintProfiles (ID INTEGER PRIMARY KEY, Name NVARCHAR(50), TrackOptions INT); " +
            "CREATE TABLE UserProfiles (ID INTEGER PRIMARY KEY, Name NVARCHAR(50), TrackOptions INT); " +
            "CREATE TABLE BasicRules (ObjectID INT, Color NVARCHAR(20), ColorDefault INT, FromPA6 BIT, GroupID INT, NotificationEmail NVARCHAR(50), NotificationThresholds NVARCHAR(50), " +
            "PageSizeID INT, PrintConcurrently BIT, PrintOptions NVARCHAR(50), SidesID INT, ZeroLimits BIT); CREATE TABLE Limits (ID INTEGER PRIMARY KEY, ObjectID INT, Dollar DECIMAL, Pages INT); " +
            "CREATE TABLE Printers (ID INTEGER PRIMARY KEY, Name NVARCHAR(50), Port NVARCHAR(50), Host NVARCHAR(50), Location NVARCHAR(50)); " +
            "CREATE TABLE Copiers (ID INTEGER PRIMARY KEY, Name NVARCHAR(50), Description NVARCHAR(50)); " +
            "CREATE TABLE Groups (ID INTEGER PRIMARY KEY, Description NVARCHAR(50), Type INT); " +
            "CREATE TABLE GroupMembers (GroupID INT, ObjectID INT); ";

        [Fact]
        public void LegacyDatabaseIsMigratedThroughTheWizardPages()
        {
            // Each run gets its own folder for the legacy source file.
            string folder = Path.Combine(Path.GetTempPath(), "dbmigration-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // the destination is the database the core library's services use
            using (new SchemaDatabase())
            {
                // The destination is the test database file under the AppDomain's DataDirectory,
                // the same data UserService reads below.
                string destination = "Data Source=" + AppDomain.CurrentDomain.GetData("DataDirectory") + "BrareTra.test.db";
                var answers = new Answers();
                var wizard = new MainWindowViewModel(answers);
                var exited = new ManualResetEventSlim();
                // Exit is signalled through an event so the test can wait on it with a timeout.
                wizard.RequestExit += (sender, e) => exited.Set();

                // The rows include page sizes 3 and 7, groups 40 and 41 with user 12 and printer
                // 21 as their members, and profile 8 with a basic rule and a limit; the password
                // passed last is the one the migrated user signs in with below.
                var migrate = Migrate(wizard, folder, destination, LegacyTables +
                    "INSERT INTO PageSizes VALUES (3, 'Letter', 216, 279), (7, 'A4', 210, 297); " +
                    "INSERT INTO Users VALUES (12, 'jsmith', '4711', 'C0FFEE', 'E-17'); " +
                    "INSERT INTO Companies (ID, Name, Code) VALUES (4, 'Acme', 'AC'); INSERT INTO Computers (ID, Name, LastTransaction) VALUES (6, 'WS-06', '2020-05-01 08:00:00'); " +
                    "INSERT INTO CustomFields VALUES (9, 'Department', 0, 3); INSERT INTO Applications VALUES (2, 'winword.exe', 'Word', 2); " +
                    "INSERT INTO PrintProfiles VALUES (8, 'Colour', 1); INSERT INTO BasicRules (ObjectID, ColorDefault, GroupID, PageSizeID) VALUES (8, 2, 40, 7); INSERT INTO Limits VALUES (1, 8, 12.5, 100); INSERT INTO UserProfiles VALUES (5, 'Staff', 1); " +
                    "INSERT INTO Printers VALUES (21, 'HP-2', 'IP_10.0.0.2', 'srv', '2nd floor'); INSERT INTO Copiers VALUES (30, 'Copy room', 'Ricoh'); " +
                    "INSERT INTO Groups VALUES (40, 'Sales', 0), (41, 'Floor 2', 1); INSERT INTO GroupMembers VALUES (40, 12), (41, 21)", "s3cret");

                // The description doubles as the failure message, so a timeout shows how far the
                // migration got.
                Assert.True(exited.Wait(TimeSpan.FromSeconds(60)), migrate.Description);
                Assert.Equal("Migration Done", answers.Shown);
                Assert.True(wizard.WizardSuccess);
                // A4 has the second old id, so it lands at ListPosition 2 with its width and
                // height kept.
                Assert.Equal("A4", Execute(destination, "SELECT Description FROM PaperSize WHERE Width = 210 AND Height = 297 AND ListPosition = 2"));
                Assert.Equal("2", Execute(destination, "SELECT COUNT(*) FROM PaperSize"));
                // The TM_ tables map old ids to new ones: old page size 3 becomes new id 1.
                Assert.Equal("1", Execute(destination, "SELECT NewId FROM TM_PaperSizes WHERE OldId = 3"));
                Assert.Equal(12, migrate.MigrateStepCount);
                // The legacy company code lands in MergeCode.
                Assert.Equal("AC", Execute(destination, "SELECT MergeCode FROM Company c JOIN TM_Companies t ON t.NewId = c.CompanyId WHERE t.OldId = 4 AND c.Name = 'Acme'"));
                // The legacy LastTransaction becomes LastActivity with its value unchanged.
                Assert.Equal(new DateTime(2020, 5, 1, 8, 0, 0), DateTime.Parse(Execute(destination, "SELECT LastActivity FROM Computer WHERE Name = 'WS-06'")));
                // Description becomes Caption, and LoadLevelingIndex 3 becomes ListPosition 3.
                Assert.Equal("Department", Execute(destination, "SELECT Caption FROM CustomField c JOIN TM_CustomFields t ON t.NewId = c.FieldId WHERE t.OldId = 9 AND ListPosition = 3"));
                // The application name lands in ProcessName, and its TrackOptions in TrackOption.
                Assert.Equal("2", Execute(destination, "SELECT TrackOption FROM Application WHERE ProcessName = 'winword.exe'"));
                // The basic rule with ObjectID 8 is attached to profile 8, and its ColorDefault of
                // 2 is stored as ColorOptions.
                Assert.Equal("2", Execute(destination, "SELECT ColorOptions FROM PrintProfile p JOIN BasicRules b ON b.BasicRuleId = p.BasicRuleId WHERE p.Name = 'Colour'"));
                Assert.Equal("1", Execute(destination, "SELECT TrackOption FROM UserProfile WHERE Name = 'Staff'"));
                // The copier keeps its description and comes in with CopierType 1.
                Assert.Equal("Ricoh", Execute(destination, "SELECT Description FROM Copier WHERE Name = 'Copy room' AND CopierType = 1"));
                // each group with its member, the migrated user or printer
                int printerId = int.Parse(Execute(destination, "SELECT DeviceId FROM Printer WHERE Name = 'HP-2' AND Port = 'IP_10.0.0.2' AND Location = '2nd floor'"));
                // Group 41, of type 1, had printer 21 as its member; the member is now the
                // printer's new DeviceId.
                Assert.Equal(printerId.ToString(), Execute(destination, "SELECT ObjectId FROM GroupMember m JOIN [Group] g ON g.GroupId = m.GroupId WHERE g.Name = 'Floor 2' AND g.Type = 1"));

                // the legacy user, its new id mapped, signs in with its card and the wizard's password
                int userId = int.Parse(Execute(destination, "SELECT NewId FROM TM_Users WHERE OldId = 12"));
                // The user is looked up by the legacy card number and the password entered in the
                // wizard, so the migration stored both.
                var user = new UserService().GetByPINOrCardAndPassword("C0FFEE", "s3cret", false);
                Assert.Equal(userId, user.UserId);
                // Name becomes NetworkName and EmployeeID becomes AccountNo, while the PIN is kept
                // as it was.
                Assert.Equal("jsmith", user.NetworkName);
                Assert.Equal("4711", user.PIN);
                Assert.Equal("E-17", user.AccountNo);
                // Group 40, of type 0, had user 12 as its member, now mapped to the user's new id.
                Assert.Equal(userId.ToString(), Execute(destination, "SELECT ObjectId FROM GroupMember m JOIN [Group] g ON g.GroupId = m.GroupId WHERE g.Name = 'Sales' AND g.Type = 0"));
            }
        }

        [Fact]
        public void FailedMigrationIsReported()
        {
            // The destination here is a separate file built from the schema script, not the
            // SchemaDatabase used above.
            string folder = Path.Combine(Path.GetTempPath(), "dbmigration-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var wizard = new MainWindowViewModel(new Answers());
            string destination = "Data Source=" + Path.Combine(folder, "BrareTra.db");
            // Running the schema script on a new file creates the destination with the current
            // tables.
            Execute(destination, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql")));

            // a legacy group without a name
            var migrate = Migrate(wizard, folder, destination, LegacyTables + "INSERT INTO Groups VALUES (5, NULL, 0)", "");

            // The failure names the record as Group 5, shows its empty name in parentheses and
            // then states the broken rule; the empty password passed to Migrate is still accepted
            // by the password page.
            Assert.Equal("The migration failed: Group 5 (): Name is a required field", migrate.Description);
            // WizardSuccess stays false on failure, even though Migrate returned once the
            // description changed.
            Assert.False(wizard.WizardSuccess);
        }
    }
}
