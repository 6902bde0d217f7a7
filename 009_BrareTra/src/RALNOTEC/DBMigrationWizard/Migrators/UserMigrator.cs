using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using System.Data.Common;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    class UserMigrator : BaseMigrator
    {
        public UserMigrator(MigrationConfig config) : base(config, "TM_Users")
        {
        }

        #region Public Override

        /// <summary>
        /// Always returns true and sends nothing to the handler, so a caller cannot tell an empty
        /// source from a finished copy.
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return true;
        }

        #endregion

        #region Privates
        /// <summary>
        /// Extract User from a data reader row.
        /// </summary>
        private User FromUserDataReader(DbDataReader dataReader)
        {            
            // Yields null for every row, so callers must check for null before using the result.
            return null;
        }

        /// <summary>
        /// Perform additional validations.
        /// </summary>
        /// <param name="userService">User Service, containing anonymous user properties.</param>
        private ValidateResult ValidateNewUser(IUserService userService)
        {
            // Returns null rather than a result, so a caller reading its fields must guard against
            // null.
            return null;
        }

        #endregion
    }
}
