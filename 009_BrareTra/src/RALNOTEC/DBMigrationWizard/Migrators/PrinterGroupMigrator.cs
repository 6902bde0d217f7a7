using System.Data.SqlClient;
using NLog;
using DirectoryServices = System.DirectoryServices;
using LdapPath = System.DirectoryServices.AccountManagement;
using BrareTra.RALNOTEC.Processing;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Exceptions;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Printer group step. Migrate returns true, so the wizard treats this step as succeeded.
    /// </summary>
    class PrinterGroupMigrator : BaseGroupMigrator
    {
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return true;
        }
    }
}
