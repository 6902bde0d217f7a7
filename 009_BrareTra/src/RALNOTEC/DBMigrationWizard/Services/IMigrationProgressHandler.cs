namespace BrareTra.RALNOTEC.DBMigrationWizard.Services
{
    /// <summary>
    /// Receives the progress of a migration: the step (one per migrator) and the rows within it.
    /// </summary>
    internal interface IMigrationProgressHandler
    {
        bool StepChange(string description, int index, int total);

        bool ProgressChange(string description = "", int index = 0, int total = 0);

        /// <summary>
        /// The row-by-row migrators' progress: the band of the whole migration a step fills (from
        /// ModuleBasePercentage, ModuleIncrement wide), the row being moved and its place.
        /// </summary>
        int ModuleBasePercentage { get; set; }
        int ModuleIncrement { get; set; }
        void SetPersonalStatusMessage(string message);
        void SetCurrentCount(int index, int total);

        /// <summary>
        /// An item of a group migrated (ok) or not: the group's place among the groups and the
        /// item's among the group's items.
        /// </summary>
        bool ReportMigration(string description, bool ok, int groupNumber, int groupCount, int itemNumber, int itemCount, string headerMessage);
    }
}
