namespace BrareTra.RALNOTEC.DBMigrationWizard.Services
{
    /// <summary>
    /// Receives the progress of a migration: the step (one per migrator) and the rows within it.
    /// </summary>
    internal interface IMigrationProgressHandler
    {
        bool StepChange(string description, int index, int total);

        bool ProgressChange(string description = "", int index = 0, int total = 0);
    }
}
