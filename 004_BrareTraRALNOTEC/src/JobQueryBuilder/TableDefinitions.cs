/*
 * Keeps the job-query tables as shared static Table instances, each built from a name and three
 * more strings, and finds one by name.
 */
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal abstract class TableDefinitions
    {
        internal static readonly Table JobTable = new Table("pa_Job", "jobId", "jobTime", null);
        internal static readonly Table UserTable = new Table("pa_User", "userId", "domain", null);
        internal static readonly Table DeviceTable = new Table("pa_Device", "deviceId", "name", null);
        internal static readonly Table PrinterTable = new Table("pa_Printer", "printerId", "name", null);
        internal static readonly Table CompanyTable = new Table("pa_Company", "companyId", "name", null);
        internal static readonly Table TransactionTable = new Table("pa_Transaction", "jobId", "deviceId", "userId");
        /// <summary>
        /// Static initializers run in textual order, so this list must stay below the tables it
        /// holds, or it would contain nulls.
        /// </summary>
        private static readonly List<Table> DefinedTables = new List<Table> { JobTable, UserTable, DeviceTable, PrinterTable, CompanyTable, TransactionTable };

        internal static Table FindTable(string name)
        {
            // Single throws when no table, or more than one, has the name; == compares
            // case-sensitively.
            return DefinedTables.Single(t => t.Name == name);
        }
    }
}
