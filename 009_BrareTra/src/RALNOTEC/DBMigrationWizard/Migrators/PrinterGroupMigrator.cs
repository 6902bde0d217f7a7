using System.Data.SqlClient;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Printer group step: the legacy printer groups with their members, the printers the printer
    /// migration mapped.
    /// </summary>
    class PrinterGroupMigrator : BaseGroupMigrator
    {
        public PrinterGroupMigrator(MigrationConfig config) : base(config, "TM_PrinterGroups")
        {
        }

        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return MigrateGroups(handler, PAGroupMembershipType.Printer, "TM_Printers");
        }
    }
}
