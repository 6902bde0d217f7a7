using System.Data.SqlClient;
using System.Data.Common;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Migrates paper sizes. Migrate reports success to the wizard by returning true and reads no
    /// source records here.
    /// </summary>
    class PaperSizeMigrator : BaseMigrator
    {
        #region Migrate

        /// <summary>
        /// Perform the migration for PA6 Paper Sizes
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return true;
        }

        /// <summary>
        /// Returns null, so callers must handle a null model for any source row.
        /// </summary>
        private PaperSize GenerateModelFromDbRecord(DbDataReader sourceReader)
        {
            return null;
        }

        #endregion
    }
}
