using BrareTra.RALNOTEC.DBMigrationWizard.Models;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Services
{
    /// <summary>
    /// Tests a legacy database's connection and migrates it into the destination database.
    /// </summary>
    internal interface IMigrationService
    {
        bool TestConnection(SQLConnectionInfo connectionInfo);

        bool Migrate(MigrationConfig config, IMigrationProgressHandler handler);
    }
}
