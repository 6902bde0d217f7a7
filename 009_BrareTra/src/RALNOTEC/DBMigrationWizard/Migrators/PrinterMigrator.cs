using System.Data.SqlClient;
using System.Data.Common;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;


namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Migrates printers and their printer match rules. Migrate always returns true to the wizard.
    /// </summary>
    class PrinterMigrator : BaseMigrator
    {
        /// <summary>
        /// Count of printers written during this run. Nothing in the shown code updates it.
        /// </summary>
        private int _migratedRecordCount;

        #region Migrate

        /// <summary>
        /// Perform the migration for PA6 Printers
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return true;
        }

        /// <summary>
        /// Returns null for every reader row, so callers must check for null before saving.
        /// </summary>
        private Printer GenerateModelFromDbRecord(DbDataReader sourceReader)
        {
            return null;
        }

        /// <summary>
        /// Extra code required to migrate/create/convert PrinterMatch data
        /// </summary>
        private PrinterMatch MigratePrinterMatch(DbDataReader sourceReader, int printerId)
        {
            // The match belongs to the printer whose id is passed. It currently returns null.
            return null;
        }

        #endregion
    }
}
