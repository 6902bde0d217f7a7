using System.Data.Common;

using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.DBMigrationWizard.SqlServer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    class UserProfileMigrator : BasicRulesMigrator
    {

        #region Base Migrator Overrides  

        /// <summary>
        /// Returns true without reading the handler, so the profile step always reports success.
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return true;
        }

        /// <summary>
        /// Extract UserProfile from a data reader row.
        /// </summary>
        private UserProfile FromUserProfileDataReader(DbDataReader dataReader)
        {
            // Yields null for every row, whatever the reader holds.
            return null;
        }     

        #endregion
    }
}
