namespace BrareTra.RALNOTEC.DBConnectionWizard.Infrastructure
{
    /// <summary>
    /// Event log ids of the wizard's failures; also its exit codes.
    /// </summary>
    internal enum ErrorEventId
    {
        None = 0,
        AlreadyRunning = 1000,
        ConnectionFailed = 1001,
        DatabaseNotFound = 1002,
        SchemaNotFound = 1003,
        CreateDatabaseFailed = 1004,
        UpgradeFailed = 1005,
        SaveConnectionFailed = 1006
    }
}
