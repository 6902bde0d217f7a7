using System.Data.Common;

using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    class UserGroupMigrator : BaseGroupMigrator
    {
        public UserGroupMigrator(MigrationConfig config) : base(config, "TM_UserGroups")
        {
        }

        #region Public Overrides 
        /// <summary>
        /// Moves the legacy user groups with their members, the users the user migration mapped.
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return MigrateGroups(handler, PAGroupMembershipType.User, "TM_Users");
        }
        #endregion
    }
}
