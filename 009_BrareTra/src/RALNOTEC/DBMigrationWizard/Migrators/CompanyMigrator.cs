/*
 * Reads every row of the old Companies table, turns each into a Company that keeps its old ID, and
 * saves it. Progress is reported in the 70% to 90% band. After all rows are saved, serial print
 * control sets each company's load leveling index to its ID.
 */
using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.StateHandling.DatabaseHandler.PresentationServices;
using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using System.Collections.Generic;
using System.Data.Common;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Copies every company row across, its old ID mapped to the new one, so references to companies
    /// stay valid after the migration.
    /// </summary>
    internal class CompanyMigrator : BaseMigrator
    {
        public CompanyMigrator(MigrationConfig config) : base(config, "TM_Companies")
        {
        }

        public override bool Migrate(IMigrationProgressHandler handler)
        {
            string query = "SELECT * FROM Companies";
            
            IEnumerable<DbDataReader> results = Model.Database.GetRecords(Connection, query);

            // for ease of use, it puts all the percent increase into increments(so, Companies are 70-90% of the migration)
            handler.ModuleBasePercentage = 70;
            handler.ModuleIncrement = 20;
            // The total is a separate count over the same query, and SetCurrentCount divides by
            // it.
            int totalCount = Model.Database.GetCount(Connection, query);

            foreach (var rd in results)
            {
                string name = rd.GetString("Name");
                handler.SetPersonalStatusMessage(name);

                Company item = MoveCompanyData(rd);

                // The row's ID, not a running index, is passed as the current count, so the
                // reported position depends on the ID values.
                handler.SetCurrentCount(rd.GetInt32("ID"), totalCount);

                Model.Database.Save(item);
            }

            // This runs only after every company is saved, so the update covers all migrated rows
            // and replaces their migrated LoadLevelingIndex values.
            if (Model.PrintControlType == PAPrintControlTypes.Serial)
            {
                Model.Database.Save("UPDATE Companies SET LoadLevelingIndex = ID");
            }

            return true;
        }

        /// <summary>
        /// Columns are copied one to one. ADIsGroup is read as nullable, so a missing value stays
        /// null instead of becoming false.
        /// </summary>
        private Company MoveCompanyData(DbDataReader rd)
        {
            Company c = new Company()
            {
                ID = rd.GetInt32("ID"),
                ADGroupIDOnly = rd.GetString("ADGuid"),
                ADIsGroup = rd.GetBooleanNullable("ADIsGroup"),
                ADSuppress = rd.GetBoolean("ADSuppress"),
                ADUseParent = rd.GetBoolean("ADUseParent"),
                Blocked = rd.GetBoolean("Blocked"),
                Description = rd.GetString("Description"),
                Code = rd.GetString("Code"),
                Hidden = rd.GetBoolean("Hidden"),
                LoadLevelingIndex = rd.GetInt32("LoadLevelingIndex"),
                Name = rd.GetString("Name")
            };

            return c;
        }
    }
}
