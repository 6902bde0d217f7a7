namespace BrareTra.RALNOTEC.DBMigrationWizard.Models
{
    /// <summary>
    /// The pages of the migration wizard, one per page view model.
    /// </summary>
    internal enum WizardStep
    {
        Database,
        AccessDatabase,
        SQLLoginInfo,
        SetPAPassword,
        JobOptions,
        Migrate
    }
}
