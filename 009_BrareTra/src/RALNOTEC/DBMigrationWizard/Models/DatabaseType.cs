namespace BrareTra.RALNOTEC.DBMigrationWizard.Models
{
    /// <summary>
    /// Kind of the legacy (PA6) database the migration reads.
    /// </summary>
    internal enum DatabaseType
    {
        Access,
        SQLServer
    }
}
