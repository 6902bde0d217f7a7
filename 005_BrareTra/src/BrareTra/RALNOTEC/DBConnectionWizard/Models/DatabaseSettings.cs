using DbMaint.Models;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Models
{
    /// <summary>
    /// The database the wizard works on, with what the command line asks it to do.
    /// </summary>
    internal class DatabaseSettings : DatabaseConfig
    {
        public MaintenanceAction Action { get; set; }

        /// <summary>-i: started by the installer.</summary>
        public bool FromInstaller { get; set; }

        /// <summary>-q: no questions and no messages.</summary>
        public bool Quiet { get; set; }
    }
}
