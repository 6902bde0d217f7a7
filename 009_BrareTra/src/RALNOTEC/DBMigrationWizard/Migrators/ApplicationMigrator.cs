using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    partial class ApplicationMigrator : BaseRulesMigrator
    {
        public ApplicationMigrator(MigrationConfig config) : base(config, "TM_Applications")
        {
        }

        #region BaseMigrator Members
#if MIGRATORS_OTHER_VERSION

        /// <summary>
        /// Loads the destination's public application names for the configured rater before reading
        /// any source rows, so the map is already filled while source rows are converted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            using (var pubAppNamesConnection = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
            using (var pubAppNamesForRater = pubAppNamesConnection.CreateCommand())
            {
                try
                {
                    //Add the migration table
                    CreateMigrateTable();

                    //Update all public names for this rater
                    pubAppNamesForRater.CommandText = "SELECT ApplicationID, PublicName FROM Applications WHERE SendAsPublic=1 AND RaterId=@raterId";
                    pubAppNamesForRater.AddParameter("raterId", _config.DestinationRaterId.Value);

                    pubAppNamesConnection.Open();
                    using (var reader = pubAppNamesForRater.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var appId = reader["ApplicationID"];
                            // Rows with a null ApplicationID are skipped. A duplicate
                            // ApplicationID would make Dictionary.Add throw and end the migration.
                            if (appId != null && appId != DBNull.Value)
                                _applications.Add((int)appId, Convert.ToString(reader["PublicName"]));
                        }
                    }
                    // The connection is closed explicitly because the later source and destination
                    // connections are opened separately from this one.
                    pubAppNamesConnection.Close();

                    using (var sourceConnection = _config.SourceProviderConnectionSettings.Value.GetConnection(_config.SourceConnectionSettings.Value))
                    using (var cmd = sourceConnection.CreateCommand())
                    using (var countCmd = sourceConnection.CreateCommand())
                    using (var destConnection = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
                    {
                        SetupCommand(cmd, false);
                        SetupCountCommand(countCmd, false);

                        // Turns the generated count query into a count over a subquery by opening
                        // a parenthesis after FROM and appending a closing suffix. This only works
                        // if SetupCountCommand produces that exact "SELECT COUNT(*) FROM " prefix.
                        countCmd.CommandText = countCmd.CommandText
                            .Replace("SELECT COUNT(*) FROM ", "SELECT COUNT(*) FROM (") + ") AS CountSource";

                        // A false result from InitializeMigration is passed straight back to the
                        // caller as a failed migration.
                        if (!InitializeMigration(sourceConnection, destConnection, cmd, countCmd,
                            reader => MigrateDataReaderValues(reader))) //Can't use a func ref because of type ambiguity
                            return false;

                    }
                    return true;
                }
                finally
                {
                    // Runs even when an exception is thrown, so the destination connection used
                    // for the public-name lookup is always closed.
                    pubAppNamesForRater.Connection.Close();
                }
            }
        }

#else
        /// <summary>
        /// Each legacy application becomes a tracked application of its name (the process name),
        /// description and track option; the new id is kept in the migration table.
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return MigrateTable(handler, "Applications", (reader, destination) =>
            {
                var application = MigrateDataReaderValues(reader);
                return Insert(destination, "Application", "ApplicationId", new Dictionary<string, object>
                {
                    { "ProcessName", application.ProcessName }, { "Description", application.Description }, { "TrackOption", (int)application.TrackOption },
                    { "DateModified", DateTime.Now }, { "UserModified", SYSTEM_USER_NAME }
                });
            });
        }
#endif

        #endregion

        #region Private Methods
#if MIGRATORS_OTHER_VERSION
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Application MigrateDataReaderValues(DbDataReader reader)
        {
            // The raw integer columns are cast to enums without any checking. EnsureRangeIntegrity
            // adjusts both values together, which is why they are passed by ref.
            var options = (PATrackOption)(int)reader["TrackOptions"];
            var priceBy = (PAModifierOption)(int)reader["PriceBy"];
            EnsureRangeIntegrity(ref options, ref priceBy);

            return new Application
            {
                ActiveStartDate = reader.GetOrDefault<DateTime?>("ActiveStartDate"),
                ActiveEndDate = reader.GetOrDefault<DateTime?>("ActiveEndDate"),
                NextOccurance = reader.GetOrDefault<DateTime?>("NextOccurance"),
                TemplateId = reader.GetOrDefault<int?>("TemplateID"),
                Enabled = reader.GetOrDefault<bool?>("Enabled"),
                TrackOption = options,
                PriceBy = priceBy,
                DBJrGCEdition = reader.GetOrDefault<string>("DBJrGCEdition"),
                DBJrGCText = reader.GetOrDefault<string>("DBJrGCTtext"),
                DBJrGCPrompt = reader.GetOrDefault<string>("DBJrGCPrompt"),
                GCTimeout = reader.GetOrDefault<TimeSpan?>("GCTimeout"),
                ServerNodeId = reader.GetOrDefault<int?>("ServerNodeId", false),
                Name = reader.GetOrDefault<string>("Name", false),
                SendAsPublic = reader.GetOrDefault<bool?>("SendAsPublic", false),
                Icon = reader.GetOrDefault<byte[]>("Icon", false) ?? new byte[0],
                Command = reader.GetOrDefault<string>("Command", false),
                Description = reader.GetOrDefault<string>("Description", false)
            };
        }
#else
        private Application MigrateDataReaderValues(DbDataReader reader)
        {
            return new Application
            {
                ProcessName = reader.MapToString("Name"),
                Description = reader.MapToString("Description"),
                TrackOption = (PATrackOption)reader.MapToInteger("TrackOptions")
            };
        }
#endif

        #endregion
    }
}
