using System.Data.SqlClient;
using System.Data.Common;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Migrates print profiles: each PA6 print profile becomes a print profile of its name and track
    /// option with its basic rule, its new id kept in the migration table.
    /// </summary>
    class PrintProfileMigrator : BasicRulesMigrator
    {
        public PrintProfileMigrator(MigrationConfig config) : base(config, "TM_PrintProfiles")
        {
        }

        #region Migrate

        /// <summary>
        /// Perform the migration for PA6 Print Profiles
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return MigrateTable(handler, "PrintProfiles", (sourceReader, destination) =>
            {
                var printProfile = GenerateModelFromDbRecord(sourceReader);
                return Insert(destination, "PrintProfile", "PrintProfileId", new Dictionary<string, object>
                {
                    { "Name", printProfile.Name }, { "TrackOption", (int)printProfile.TrackOption },
                    { "BasicRuleId", MapBasicRules(sourceReader.MapToInteger("ID"))?.BasicRuleId }
                });
            });
        }

        private PrintProfile GenerateModelFromDbRecord(DbDataReader sourceReader)
        {
            return new PrintProfile { Name = sourceReader.MapToString("Name"), TrackOption = (PATrackOption)sourceReader.MapToInteger("TrackOptions") };
        }


        #endregion
    }
}
