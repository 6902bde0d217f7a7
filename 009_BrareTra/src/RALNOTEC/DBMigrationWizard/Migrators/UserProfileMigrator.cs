using System;
using System.Collections.Generic;
using System.Data.Common;

using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Migrates user profiles: each PA6 user profile becomes a user profile of its name and track
    /// option, its new id kept in the migration table.
    /// </summary>
    class UserProfileMigrator : BasicRulesMigrator
    {
        public UserProfileMigrator(MigrationConfig config) : base(config, "TM_UserProfiles")
        {
        }

        #region Base Migrator Overrides  

        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return MigrateTable(handler, "UserProfiles", (dataReader, destination) =>
            {
                var userProfile = FromUserProfileDataReader(dataReader);
                return Insert(destination, "UserProfile", "UserProfileId", new Dictionary<string, object>
                {
                    { "Name", userProfile.Name }, { "TrackOption", (int)userProfile.TrackOption }, { "DateModified", DateTime.Now }, { "UserModified", SYSTEM_USER_NAME }
                });
            });
        }

        /// <summary>
        /// Extract UserProfile from a data reader row.
        /// </summary>
        private UserProfile FromUserProfileDataReader(DbDataReader dataReader)
        {
            return new UserProfile { Name = dataReader.MapToString("Name"), TrackOption = (PATrackOption)dataReader.MapToInteger("TrackOptions") };
        }

        #endregion
    }
}
