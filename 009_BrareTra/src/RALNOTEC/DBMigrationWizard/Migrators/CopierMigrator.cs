using BrareTra.RALNOTEC.DBMigrationWizard.Services;
using BrareTra.RALNOTEC.Models;
#if MIGRATORS_OTHER_VERSION
using BrareTra.RALNOTEC.StateHandling.DatabaseHandler.PresentationServices;
#endif
using BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure;
using BrareTra.RALNOTEC.DBMigrationWizard.Models;
using System.Collections.Generic;
using System.Data.Common;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Migrators
{
    /// <summary>
    /// Turns each old copier row into a copier (in the other version a copier, page size and basic
    /// rule link, filling the band from 60% to 70% of progress).
    /// </summary>
    internal class CopierMigrator : BaseMigrator
    {
        public CopierMigrator(MigrationConfig config) : base(config, "TM_Copiers")
        {
        }

#if MIGRATORS_OTHER_VERSION
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            string query = "SELECT * FROM Copiers";
            
            IEnumerable<DbDataReader> results = Model.Database.GetRecords(Connection, query);

            handler.ModuleBasePercentage = 60;
            handler.ModuleIncrement = 10;
            int totalCount = Model.Database.GetCount(Connection, query);

            // the old has a page size column in copiers, with the limits now in each basic rule
            foreach (var rd in results)
            {
                // The page size is resolved first because the link row needs the new page size ID.
                int pageSize = MovePageSizeData(rd);

                CopierBasicRuleID cbr = new CopierBasicRuleID()
                {
                    CopierID = rd.GetInt32("ID"),
                    PageSizeID = pageSize,
                    BasicRuleID = rd.GetInt32("BasicRuleID")
                };

                Model.Database.Save<CopierBasicRuleID>(cbr);

                // Progress is reported after the save here, unlike the other migrators, which
                // report before saving.
                handler.SetCurrentCount(rd.GetInt32("ID"), totalCount);
            }

            return true;
        }

        /// <summary>
        /// Returns the new page size ID for a copier, or 0 when nothing matches.
        /// </summary>
        private int MovePageSizeData(DbDataReader rd)
        {
            IPageSize ps = null;
            switch (rd.GetInt32("PageSizeID"))
            {
                case (int)PAPageSizeOptions.NotAssigned:
                    ps = Model.PageSizes.NotAssignedPageSize;
                    break;
                case (int)PAPageSizeOptions.UsePrintJobPageSize:
                    ps = Model.PageSizes.PrintJobPageSize;
                    break;
                default:
                    // For a specific size the old HighPageSizeID column is matched against the new
                    // PageSizes table by ID.
                    int highSize = rd.GetInt32("HighPageSizeID");
                    // all others are done by the Select in below loop
                    foreach (var h in Model.Database.GetRecords(Connection, "SELECT * FROM PA7.PageSizes"))
                    {
                        if (highSize == h.GetInt32("ID"))
                        {
                            ps = new PageSize() { ID = h.GetInt32("ID"), Description = h.GetString("Description") };
                        }
                    }
                    break;
            }

            // 0 stands for "no page size found" when HighPageSizeID has no match in the new table.
            int pageSize = 0;
            if (ps != null)
            {
                pageSize = ps.ID;
            }
            return pageSize;
        }
#else
        /// <summary>
        /// Each legacy copier becomes a copy audit copier of its name and description (its page
        /// size and basic rule stay behind: a copier here holds neither); the new id is kept in the
        /// migration table.
        /// </summary>
        public override bool Migrate(IMigrationProgressHandler handler)
        {
            return MigrateTable(handler, "Copiers", (rd, destination) => Insert(destination, "Copier", "DeviceId", new Dictionary<string, object>
            {
                { "Name", rd.MapToString("Name") }, { "Description", rd.MapToString("Description") }, { "CopierType", (int)PACopierType.CopyAudit }
            }));
        }
#endif
    }
}
