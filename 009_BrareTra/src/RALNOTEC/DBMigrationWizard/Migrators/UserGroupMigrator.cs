using System.Data.Common;

using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.DBMigrationWizard.SqlServer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    class UserGroupMigrator : BaseGroupMigrator
    {
        #region Public Overrides 
        /// <summary>
        /// Always reports success without reading the handler or touching either database, so the
        /// wizard moves straight to the next step.
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return true;
        }
        #endregion
    }
}
