/*
 * Holds fixed table descriptions as static fields and gathers them into one list that lookups by
 * name search.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
	internal abstract class TableDefinitions
	{
		// The tables of the database schema (BrareTra.sql); each but Job joins the job on the column named.
		internal static readonly Table JobTable = new Table("Job", "j", "JobId");
		internal static readonly Table UserTable = new Table("User", "u", "UserId");
		internal static readonly Table DeviceTable = new Table("Printer", "d", "DeviceId");
		internal static readonly Table PrinterTable = new Table("Printer", "p", "DeviceId");
		internal static readonly Table CompanyTable = new Table("Company", "c", "CompanyId");
		internal static readonly Table TransactionTable = new Table("TransactionCode", "t", "Type", "TransactionFrom");

		private static readonly List<Table> _tables = new List<Table>{ JobTable, UserTable, DeviceTable, PrinterTable, CompanyTable, TransactionTable };

		internal static Table FindTable(string name)
		{
			// List.Find returns the first table in list order whose Name equals the given string
			// exactly, case-sensitively, or null when none matches.
			return _tables.Find(t => t.Name == name);
		}
	}
}
