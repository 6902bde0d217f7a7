using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
	internal abstract class TableDefinitions
	{
		internal static readonly Table JobTable;
		internal static readonly Table UserTable;
		internal static readonly Table DeviceTable;
		internal static readonly Table PrinterTable;
		internal static readonly Table CompanyTable;
		internal static readonly Table TransactionTable;

		/// <summary>
		/// Static fields initialise in textual order, so this list holds whatever the six fields
		/// contain at that moment, not live references to the fields.
		/// </summary>
		private static readonly List<Table> _tables = new List<Table>{ JobTable, UserTable, DeviceTable, PrinterTable, CompanyTable, TransactionTable };

		/// <summary>
		/// Looks a table up by name among the six tables in _tables.
		/// </summary>
		internal static Table FindTable(string name)
		{
					return null;
		}
	}
}
