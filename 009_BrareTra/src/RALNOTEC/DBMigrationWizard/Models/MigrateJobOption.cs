namespace BrareTra.RALNOTEC.DBMigrationWizard.Models
{
    /// <summary>
    /// Which print jobs of the legacy database are moved: none, those from a date on, or a range of job ids.
    /// </summary>
    internal enum MigrateJobOption
    {
        None,
        ByDate,
        ByJobId
    }
}
