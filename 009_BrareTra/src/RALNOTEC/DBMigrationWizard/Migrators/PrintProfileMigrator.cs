using System.Data.SqlClient;
using System.Data.Common;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Migrates print profiles. Migrate returns true, so the wizard moves on to the next step.
    /// </summary>
    class PrintProfileMigrator : BasicRulesMigrator
    {
        #region Migrate

        /// <summary>
        /// Perform the migration for PA6 Print Profiles
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return true;
        }

        /// <summary>
        /// Returns null, so no print profile model is built from the source row.
        /// </summary>
        private PrintProfile GenerateModelFromDbRecord(DbDataReader sourceReader)
        {
            return null;
        }


        #endregion
    }
}
