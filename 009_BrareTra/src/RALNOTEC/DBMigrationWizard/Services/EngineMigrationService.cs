/*
 * Tests a SQL Server connection and runs the data migrators in a fixed order. Each migrator is
 * reported as a step to the progress handler, and the run stops at the first one that fails. A
 * shared Instance is exposed as a static property.
 */
using System;
using System.Data.SqlClient;
using BrareTra.RALNOTEC.DBMigrationWizard.Migrators;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using NLog;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Services
{
    /// <summary>
    /// Runs the migrators one after the other, each one a step of the progress.
    /// </summary>
    internal class EngineMigrationService : IMigrationService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public static EngineMigrationService Instance { get; } = new EngineMigrationService();

        /// <summary>
        /// Opens a connection and disposes it at once. Any failure, such as a bad login or an
        /// unknown server, is logged as a warning and gives false rather than throwing.
        /// </summary>
        public bool TestConnection(SQLConnectionInfo connectionInfo)
        {
            try
            {
                using (var connection = new SqlConnection(connectionInfo.ConnectionString))
                {
                    connection.Open();
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e, "Cannot connect to {0}", connectionInfo.ServerName);
                return false;
            }
        }

        public bool Migrate(MigrationConfig config, IMigrationProgressHandler handler)
        {
            // the groups last: their members are mapped through the users' and printers' migration tables
            var migrators = new BaseMigrator[] { new PaperSizeMigrator(config), new CompanyMigrator(config), new ComputerMigrator(config),
                new CustomFieldMigrator(config), new ApplicationMigrator(config), new PrintProfileMigrator(config), new UserProfileMigrator(config),
                new UserMigrator(config), new PrinterMigrator(config), new CopierMigrator(config), new UserGroupMigrator(config), new PrinterGroupMigrator(config) };
            for (int i = 0; i < migrators.Length; i++)
            {
                // Reported before the migrator runs, counting from 1: the first call passes
                // "PaperSizeMigrator", 1, 12.
                handler.StepChange(migrators[i].GetType().Name, i + 1, migrators.Length);
                // The first migrator that returns false ends the run, and the later ones never
                // start; an exception from a migrator is not caught here.
                if (!migrators[i].Migrate(handler))
                {
                    Logger.Error("{0} failed", migrators[i].GetType().Name);
                    return false;
                }
            }
            return true;
        }
    }
}
