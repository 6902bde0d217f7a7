using System;

namespace BrareTra.RALNOTEC.DBMigrationWizard
{
    /// <summary>
    /// Ends the wizard: ExitWizard raises RequestExit, on which the application shuts down.
    /// </summary>
    internal interface IShutdownHandler
    {
        event EventHandler RequestExit;

        void ExitWizard();
    }
}
