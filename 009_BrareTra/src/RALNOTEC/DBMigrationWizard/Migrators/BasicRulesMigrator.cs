#if MIGRATORS_OTHER_VERSION
using PAUtilities.Objects;
#endif
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;
#if MIGRATORS_OTHER_VERSION
using BrareTra.RALNOTEC.StateHandling.DatabaseHandler.PresentationServices;
#endif
using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Base for migrators that rebuild a basic rule from the old database, including its limits and
    /// the group and page size descriptions looked up by ID.
    /// </summary>
    internal abstract class BasicRulesMigrator : BaseRulesMigrator
    {
        protected BasicRulesMigrator(MigrationConfig config, string tempTableName) : base(config, tempTableName)
        {
        }

#if MIGRATORS_OTHER_VERSION
        /// <summary>
        /// Expects exactly one BasicRules row for the object ID; the rule keeps the object ID as
        /// its own ID so the limits can be found by it later.
        /// </summary>
        protected BasicRules MapBasicRules(int objectId)
        {
            string query = "SELECT * FROM BasicRules WHERE ObjectID = @Value";
            DbParameter param = new SqlParameter("@Value", objectId);

            BasicRules result = Model.Database.GetRecord(Connection, query, rd =>
            {
                BasicRules b = new BasicRules() { ID = objectId };
                MoveBasicRuleData(b, rd);
                return b;
            }, param);

            // Dropdown properties are filled only after every column has been copied, so they see
            // the final group and page size values.
            result.PopulateDropdownProperties();

            return result;
        }
#endif

        private void MoveBasicRuleData(BasicRules b, DbDataReader rd)
        {
            b.Color = rd.GetString("Color");
            b.ColorOptions = (PABasicColorOptions)rd.GetInt32("ColorDefault");
            b.FromPA6 = rd.GetBoolean("FromPA6");
            // The description is looked up before GroupID is set, and both come from the same
            // column, so the name and the ID always match.
            b.Group = GetGroupDescription(rd.GetInt32("GroupID"));
            b.GroupID = rd.GetInt32("GroupID");
            // Limits are fetched by the rule ID set in MapBasicRules, so that ID must be assigned
            // before this method runs.
            b.Limits = GetLimits(b.BasicRuleId).Values.ToList();
            b.NotificationEmail = rd.GetString("NotificationEmail");
            b.NotificationThresholds = rd.GetString("NotificationThresholds");
            b.PageSize = GetPageSizeDescription(rd.GetInt32("PageSizeID"));
            b.PageSizeID = rd.GetInt32("PageSizeID");
            b.PrintConcurrently = rd.GetBoolean("PrintConcurrently");
            b.PrintOptions = rd.GetString("PrintOptions");
            b.SidesID = rd.GetInt32("SidesID");
            b.ZeroLimitsEnabled = rd.GetBoolean("ZeroLimits");
        }

        /// <summary>
        /// Returns the limits keyed by their own row ID; ToDictionary throws if two rows share an
        /// ID.
        /// </summary>
        private Dictionary<int, Limit> GetLimits(int objectId)
        {
            Dictionary<int, Limit> results = new Dictionary<int, Limit>();

            string query = "SELECT * FROM Limits WHERE ObjectID = @Value";
            DbParameter param = new SqlParameter("@Value", objectId);

            // The empty dictionary created above is replaced here, so a rule with no limit rows
            // gets an empty dictionary rather than null.
            results = Model.Database.ConstructList(Connection, query, r => new
            {
                ID = r.GetInt32("ID"),
                Limit = new Limit()
            {
                Value = r.GetDecimal("Dollar"),
                limit = r.GetInt32("Pages")
            }
            }, param).ToDictionary(k => k.ID, v => v.Limit);

            return results;
        }

        private string GetGroupDescription(int val)
        {
            const string query = "SELECT * FROM Groups WHERE ID = @Value";
            DbParameter param = new SqlParameter("@Value", val);

            return Model.Database.GetValue<string>(Connection, query, "Description", param);
        }

        private string GetPageSizeDescription(int val)
        {
            const string query = "SELECT * FROM PageSizes WHERE ID = @Value";
            DbParameter param = new SqlParameter("@Value", val);

            return Model.Database.GetValue<string>(Connection, query, "Description", param);
        }

#if !MIGRATORS_OTHER_VERSION
        /// <summary>
        /// Reads the legacy basic rule of the object ID (MoveBasicRuleData) and adds it as a basic
        /// rule of its colour option (its limits, group and page size stay behind: this program's
        /// BasicRules table holds none of them); null when the object has none.
        /// </summary>
        protected BasicRules MapBasicRules(int objectId)
        {
            using (var source = _config.SourceProviderConnectionSettings.Value.GetConnection(_config.SourceConnectionSettings.Value))
            using (var command = source.CreateCommand("SELECT * FROM BasicRules WHERE ObjectID = @Value"))
            using (var destination = _config.DestinationProviderConnectionSettings.Value.GetConnection(_config.DestinationConnectionSettings.Value))
            {
                command.AddParameter("Value", objectId);
                source.Open();
                using (var rd = command.ExecuteReader())
                {
                    if (!rd.Read())
                        return null;
                    BasicRules b = new BasicRules { BasicRuleId = objectId };
                    MoveBasicRuleData(b, rd);
                    destination.Open();
                    b.BasicRuleId = Insert(destination, "BasicRules", "BasicRuleId", new Dictionary<string, object> { { "ColorOptions", (int)b.ColorOptions } });
                    return b;
                }
            }
        }
#endif
    }
}
