/*
 * Builds a fixed catalogue of query columns, grouped by table in nested classes that hold only
 * static fields. Each column ties a table definition to a column enum value, a value type and
 * attributes. Each group exposes a UserAccessibleColumns list, and the outer class joins these
 * lists into cached lists for user lookups, full lookups and reporting. FindColumn walks the list
 * from ListColumns in order and returns the first column whose Key equals the given string. Every
 * list is built once, during static initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
	/// <summary>
	/// Abstract, with only static members, so it cannot be instantiated directly; callers reach
	/// columns through the nested table classes or the list and search methods at the end.
	/// </summary>
	internal abstract class ColumnDefinitions
	{
		//Is this pointless? It feels like there should be a better approach.
		#region Job Column Definitions
		internal abstract class Job
		{
			/// <summary>
			/// Job.JobId is one of the four entries in identifierColumns, so ListColumns and
			/// FindColumn return it only when userOnly is false.
			/// </summary>
			internal static readonly Column JobId = new Column(TableDefinitions.JobTable, PAJobColumn.JobId, PAColumnType.Integer, PAJobColumnAttributes.Identifier);
			internal static readonly Column UserId = new Column(TableDefinitions.JobTable, PAJobColumn.UserId, PAColumnType.Integer, PAJobColumnAttributes.Identifier);
			/// <summary>
			/// No list in this class includes DeviceId, so ListColumns, FindColumn and
			/// ListReportingColumns never return it.
			/// </summary>
			internal static readonly Column DeviceId = new Column(TableDefinitions.JobTable, PAJobColumn.DeviceId, PAColumnType.Integer, PAJobColumnAttributes.Identifier);
			/// <summary>
			/// CompanyId is likewise in no list and can only be reached through this field.
			/// </summary>
			internal static readonly Column CompanyId = new Column(TableDefinitions.JobTable, PAJobColumn.CompanyId, PAColumnType.Integer, PAJobColumnAttributes.Identifier);
			internal static readonly Column DocumentName = new Column(TableDefinitions.JobTable, PAJobColumn.DocumentName, PAColumnType.String, 20, PAJobColumnAttributes.None);
			internal static readonly Column DatePrinted = new Column(TableDefinitions.JobTable, PAJobColumn.DatePrinted, PAColumnType.DateTime, 21, PAJobColumnAttributes.None);
			/// <summary>
			/// Built on the same DatePrinted job column as the field above, with PADateName.Day
			/// choosing the part of the date and the string giving it a name of its own.
			/// </summary>
			internal static readonly DateNameColumn DayPrinted = new DateNameColumn(TableDefinitions.JobTable, PAJobColumn.DatePrinted,"Day Printed", PADateName.Day, 22, PAJobColumnAttributes.None);
			internal static readonly Column ProcessName = new Column(TableDefinitions.JobTable, PAJobColumn.ProcessName, PAColumnType.String, 23, PAJobColumnAttributes.None);
			internal static readonly Column ComputerName = new Column(TableDefinitions.JobTable, PAJobColumn.ComputerName, PAColumnType.String, 24, PAJobColumnAttributes.None);
			internal static readonly Column Comments = new Column(TableDefinitions.JobTable, PAJobColumn.Comments, PAColumnType.String, 25, PAJobColumnAttributes.None);
			internal static readonly Column PaperSize = new Column(TableDefinitions.JobTable, PAJobColumn.PaperSize, PAColumnType.String, 26, PAJobColumnAttributes.None);
			internal static readonly Column PageWidth = new Column(TableDefinitions.JobTable, PAJobColumn.PageWidth, PAColumnType.PageDimensions, 27, PAJobColumnAttributes.None);
			internal static readonly Column PageHeight = new Column(TableDefinitions.JobTable, PAJobColumn.PageHeight, PAColumnType.PageDimensions, 28, PAJobColumnAttributes.None);
			internal static readonly Column PageUnits = new Column(TableDefinitions.JobTable, PAJobColumn.PageUnits, PAColumnType.PaperSizeUnits, 29, PAJobColumnAttributes.None);

			/// <summary>
			/// IsColor, IsDuplex and NUpCount use the None attribute, unlike the page and cost
			/// columns below, which carry Totalable.
			/// </summary>
			internal static readonly Column IsColor = new Column(TableDefinitions.JobTable, PAJobColumn.IsColor, PAColumnType.Bool, 30, PAJobColumnAttributes.None);
			internal static readonly Column IsDuplex = new Column(TableDefinitions.JobTable, PAJobColumn.IsDuplex, PAColumnType.Bool, 31, PAJobColumnAttributes.None);
			internal static readonly Column NUpCount = new Column(TableDefinitions.JobTable, PAJobColumn.NUpCount, PAColumnType.Integer, 32, PAJobColumnAttributes.None);

			/// <summary>
			/// LogicalPages through TotalCost carry Totalable, except CountAsPhysical and
			/// PriceOption, which use None.
			/// </summary>
			internal static readonly Column LogicalPages = new Column(TableDefinitions.JobTable, PAJobColumn.LogicalPages, PAColumnType.Integer, 33, PAJobColumnAttributes.Totalable);
			internal static readonly Column LogicalBWPages = new Column(TableDefinitions.JobTable, PAJobColumn.LogicalBWPages, PAColumnType.Integer, 34, PAJobColumnAttributes.Totalable);
			internal static readonly Column LogicalColorPages = new Column(TableDefinitions.JobTable, PAJobColumn.LogicalColorPages, PAColumnType.Integer, 35, PAJobColumnAttributes.Totalable);
			internal static readonly Column Copies = new Column(TableDefinitions.JobTable, PAJobColumn.Copies, PAColumnType.Integer, 36, PAJobColumnAttributes.Totalable);
			internal static readonly Column CountAsPhysical = new Column(TableDefinitions.JobTable, PAJobColumn.CountAsPhysical, PAColumnType.Bool, 37, PAJobColumnAttributes.None);
			internal static readonly Column TotalUnits = new Column(TableDefinitions.JobTable, PAJobColumn.TotalUnits, PAColumnType.Decimal, 38, PAJobColumnAttributes.Totalable);
			internal static readonly Column PriceOption = new Column(TableDefinitions.JobTable, PAJobColumn.PriceOption, PAColumnType.UnitsScale, 39, PAJobColumnAttributes.None);
			internal static readonly Column TotalBWUnits = new Column(TableDefinitions.JobTable, PAJobColumn.TotalBWUnits, PAColumnType.Decimal, 40, PAJobColumnAttributes.Totalable);
			internal static readonly Column TotalColorUnits = new Column(TableDefinitions.JobTable, PAJobColumn.TotalColorUnits, PAColumnType.Decimal, 40, PAJobColumnAttributes.Totalable);
			internal static readonly Column ActualBWUnitCost = new Column(TableDefinitions.JobTable, PAJobColumn.ActualBWUnitCost, PAColumnType.Cost, 41, PAJobColumnAttributes.Totalable);
			internal static readonly Column ActualColorUnitCost = new Column(TableDefinitions.JobTable, PAJobColumn.ActualColorUnitCost, PAColumnType.Cost, 42, PAJobColumnAttributes.Totalable);
			internal static readonly Column ActualAddedCosts = new Column(TableDefinitions.JobTable, PAJobColumn.ActualAddedCosts, PAColumnType.Cost, 43, PAJobColumnAttributes.Totalable);
			internal static readonly Column TotalCost = new Column(TableDefinitions.JobTable, PAJobColumn.TotalCost, PAColumnType.Cost, 44, PAJobColumnAttributes.Totalable);
			internal static readonly Column TransactionFrom = new Column(TableDefinitions.JobTable, PAJobColumn.TransactionFrom, PAColumnType.TransactionFrom, 45, PAJobColumnAttributes.None);
			internal static readonly Column JobType = new Column(TableDefinitions.JobTable, PAJobColumn.JobType, PAColumnType.JobType, 46, PAJobColumnAttributes.None);
			/// <summary>
			/// A FlagColumn over the ModeFlags column that picks out PAJobModeFlags.ToFile; any
			/// other flag in ModeFlags would need its own FlagColumn.
			/// </summary>
			internal static readonly FlagColumn ToFile = new FlagColumn(TableDefinitions.JobTable, PAJobColumn.ModeFlags, "To File", PAJobModeFlags.ToFile, 47);
			/// <summary>
			/// Accounted appears in no list, so it is reachable only through this field and never
			/// through the list or search methods.
			/// </summary>
			internal static readonly Column Accounted = new Column(TableDefinitions.JobTable, PAJobColumn.Accounted, PAColumnType.Integer, PAJobColumnAttributes.None);

			#region Deprecated Columns. We need to fake these so that people can't build reports on the key columns.
			/// <summary>
			/// MonthPrinted is in ReportingColumns and in ListDeprecatedColumns but not in
			/// UserAccessibleColumns, so FindColumn never returns it, whatever userOnly is.
			/// </summary>
			internal static readonly DateNameColumn MonthPrinted = new DateNameColumn(TableDefinitions.JobTable, PAJobColumn.DatePrinted, "Month Printed", PADateName.Month, 0, PAJobColumnAttributes.None);
			#endregion
			#region Reporting Only Columns

			//This is a way to shoehorn a Count * into a report.
			internal static readonly Column JobIdCount = new Column(TableDefinitions.JobTable, PAJobColumn.JobId, PAColumnType.Count, PAJobColumnAttributes.Identifier);
			/// <summary>
			/// JobIdCount must stay declared above this line, because static fields initialize in
			/// textual order; moving it below would pass null to CreateFromColumn. JobIdCount
			/// itself is in no list, so reports reach it only through this alias.
			/// </summary>
			internal static readonly Column JobCount = AliasedColumn.CreateFromColumn("Job Count", JobIdCount);
			#endregion

			//These are the columns that the user can interact with.
			internal static readonly List<Column> UserAccessibleColumns = new List<Column> { TransactionFrom, JobType, DocumentName, DatePrinted, DayPrinted, ProcessName, ComputerName, Comments, PaperSize, PageHeight, PageWidth, Copies, LogicalPages, LogicalColorPages, LogicalBWPages, TotalUnits, TotalBWUnits, TotalColorUnits, ActualBWUnitCost, ActualColorUnitCost, ActualAddedCosts, TotalCost, IsColor, IsDuplex, NUpCount, CountAsPhysical, ToFile, PriceOption};

			//The columns that are only available to reporting.
			internal static readonly List<Column> ReportingColumns = new List<Column> { MonthPrinted, JobCount};
		}
		#endregion

		#region User Column Definitions
		/// <summary>
		/// Abstract holder of user table columns; its UserAccessibleColumns list goes into both
		/// userColumns and reportingColumns.
		/// </summary>
		internal abstract class User
		{
			/// <summary>
			/// Listed in identifierColumns after Job.UserId, so when userOnly is false and both
			/// share a key, FindColumn returns Job.UserId first.
			/// </summary>
			internal static readonly Column UserId = new Column(TableDefinitions.UserTable, PAUserColumn.UserId, PAColumnType.Integer, PAJobColumnAttributes.Identifier);
			internal static readonly Column DisplayName = new Column(TableDefinitions.UserTable, PAUserColumn.DisplayName, PAColumnType.String, 5, PAJobColumnAttributes.None);
			internal static readonly Column AccountNo = new Column(TableDefinitions.UserTable, PAUserColumn.AccountNo, PAColumnType.String, 6, PAJobColumnAttributes.None);
			internal static readonly Column PrimaryEmail = new Column(TableDefinitions.UserTable, PAUserColumn.PrimaryEmail, PAColumnType.String, 7, PAJobColumnAttributes.None);
			/// <summary>
			/// GoogleEmailAddresses appears in no list, so the list and search methods never return
			/// it.
			/// </summary>
			internal static readonly Column GoogleEmailAddresses = new Column(TableDefinitions.UserTable, PAUserColumn.GoogleEmailAddresses, PAColumnType.String, PAJobColumnAttributes.None);
			internal static readonly Column DateLastPrint = new Column(TableDefinitions.UserTable, PAUserColumn.DateLastPrint, PAColumnType.DateTime, PAJobColumnAttributes.None);

			/// <summary>
			/// Holds four of the six User columns; UserId and GoogleEmailAddresses are left out.
			/// </summary>
			internal static readonly List<Column> UserAccessibleColumns = new List<Column> { DisplayName, AccountNo, PrimaryEmail, DateLastPrint };
		}
		#endregion

		#region Device Column Definitions
		/// <summary>
		/// The Device group defines no identifier column, so it adds nothing to identifierColumns.
		/// </summary>
		internal abstract class Device
		{
			//These are the columns that the user can interact with.
			internal static readonly Column Port = new Column(TableDefinitions.DeviceTable, PADeviceColumn.Port, PAColumnType.String, 9, PAJobColumnAttributes.None);
			internal static readonly Column Host = new Column(TableDefinitions.DeviceTable, PADeviceColumn.Host, PAColumnType.String, 10, PAJobColumnAttributes.None);
			internal static readonly Column Name = new Column(TableDefinitions.DeviceTable, PADeviceColumn.Name, PAColumnType.String, 8, PAJobColumnAttributes.None);
			internal static readonly Column DateLastJob = new Column(TableDefinitions.DeviceTable, PADeviceColumn.DateLastJob, PAColumnType.DateTime, 11, PAJobColumnAttributes.None);

			/// <summary>
			/// The order of this list fixes where Device columns sit inside userColumns, after the
			/// Job and User columns and before the Printer columns.
			/// </summary>
			internal static readonly List<Column> UserAccessibleColumns = new List<Column> { Port, Host, Name, DateLastJob };
		}
		#endregion

		#region Printer Column Definitions
		/// <summary>
		/// Abstract holder of printer table columns; PrinterId is the last entry in
		/// identifierColumns.
		/// </summary>
		internal abstract class Printer
		{
			//Primary Key Column.
			internal static readonly Column PrinterId = new Column(TableDefinitions.PrinterTable, PAPrinterColumn.PrinterId, PAColumnType.Integer, PAJobColumnAttributes.Identifier);
			//These are the columns that the user can interact with.
			internal static readonly Column ManufacturerModel = new Column(TableDefinitions.PrinterTable, PAPrinterColumn.ManufacturerModel, PAColumnType.String, 12, PAJobColumnAttributes.None);
			internal static readonly Column ConnectionType = new Column(TableDefinitions.PrinterTable, PAPrinterColumn.ConnectionType, PAColumnType.String, 13, PAJobColumnAttributes.None);
			internal static readonly Column AccountNo = new Column(TableDefinitions.PrinterTable, PAPrinterColumn.AccountNo, PAColumnType.String, 14, PAJobColumnAttributes.None);
			internal static readonly Column MacAddress = new Column(TableDefinitions.PrinterTable, PAPrinterColumn.MacAddress, PAColumnType.MacAddress, 15, PAJobColumnAttributes.None);
			internal static readonly Column AssetNumber = new Column(TableDefinitions.PrinterTable, PAPrinterColumn.AssetNumber, PAColumnType.String, 16, PAJobColumnAttributes.None);
			internal static readonly Column Location = new Column(TableDefinitions.PrinterTable, PAPrinterColumn.Location, PAColumnType.String, 17, PAJobColumnAttributes.None);
			internal static readonly Column ColorDevice = new Column(TableDefinitions.PrinterTable, PAPrinterColumn.ColorDevice, PAColumnType.Bool, 18, PAJobColumnAttributes.None);
			internal static readonly Column DuplexDevice = new Column(TableDefinitions.PrinterTable, PAPrinterColumn.DuplexDevice, PAColumnType.Bool, 19, PAJobColumnAttributes.None);
			internal static readonly Column AdvancedMatching = new Column(TableDefinitions.PrinterTable, PAPrinterColumn.AdvancedMatching, PAColumnType.Bool, 20, PAJobColumnAttributes.None);

			/// <summary>
			/// Holds all nine Printer columns other than PrinterId, in the order they appear in
			/// userColumns.
			/// </summary>
			internal static readonly List<Column> UserAccessibleColumns = new List<Column> { ManufacturerModel, ConnectionType, AccountNo, MacAddress, AssetNumber, Location, ColorDevice, DuplexDevice, AdvancedMatching };
		}
		#endregion

		#region Company Column Definitions
		/// <summary>
		/// Abstract holder of company table columns, joined into userColumns after the Printer
		/// group.
		/// </summary>
		internal abstract class Company
		{
			//These are the columns that the user can interact with.
			internal static readonly Column Name = new Column(TableDefinitions.CompanyTable, PACompanyColumn.Name, PAColumnType.String, 21, PAJobColumnAttributes.None);
			internal static readonly Column MergeCode = new Column(TableDefinitions.CompanyTable, PACompanyColumn.MergeCode, PAColumnType.String, 22, PAJobColumnAttributes.None);

			/// <summary>
			/// Company columns come after Printer in userColumns and before the single Transaction
			/// column.
			/// </summary>
			internal static readonly List<Column> UserAccessibleColumns = new List<Column> { Name, MergeCode };
		}
		#endregion

		#region Transaction Column Definitions
		/// <summary>
		/// Abstract holder of the transaction table column; its one-entry list closes both
		/// userColumns and reportingColumns.
		/// </summary>
		internal abstract class Transaction
		{
			//Apparently the this column needs to be deprecated but it doesn't have to exist in the reporting table nor read by the user.
			internal static readonly Column AccountingCode = new Column(TableDefinitions.TransactionTable, PATransactionColumn.AccountingCode, PAColumnType.String, 23, PAJobColumnAttributes.None);

			//These are the columns that the user can interact with.
			internal static readonly List<Column> UserAccessibleColumns = new List<Column> { AccountingCode };
		}
		#endregion

		#region List/Search Functionality
		/// <summary>
		/// A list of all available columns, including deprecated columns.
		/// </summary>
		/// <returns></returns>
		public static List<Column> ListDeprecatedColumns()
		{
			// Builds a new list on every call, so callers may change it without touching the
			// column definitions; it holds only MonthPrinted.
			var deprecatedColumns = new List<Column> { Job.MonthPrinted };
			return deprecatedColumns;
		}
		/// <summary>
		/// Searches all columns for a specific key. Must be the SHORTHAND KEY of the column: ("DN").
		/// </summary>
		/// <param name="key">The shorthand key.</param>
		/// <param name="userOnly">Search only columns the user can interact with?</param>
		/// <returns></returns>
		public static Column FindColumn(string key, bool userOnly)
		{
			// With userOnly true this is the shared cached list; otherwise it is a new list with
			// the identifier columns placed before the user columns.
			var listResult = ListColumns(userOnly);
			foreach (var col in listResult)
			{
				// String equality in C# is ordinal and case-sensitive, so "dn" does not match a
				// column keyed "DN".
				if (col.Key == key)
				{
					// The first match wins, so when two columns share a key, the one earlier in
					// ListColumns order is returned.
					return col;
				}
			}
			// Null also comes back for reporting-only columns such as JobCount and MonthPrinted,
			// since ListColumns never includes them; callers must check for null.
			return null;
		}
		/// <summary>
		/// List all available columns. If userOnly is true, only the columns the user can interact with are returned.
		/// </summary>
		/// <returns></returns>
		public static List<Column> ListColumns (bool userOnly)
		{
			// Returns the shared static list itself, not a copy, so adding or removing items
			// through the result changes every later call and every later FindColumn lookup.
			if (userOnly)
			{
				return userColumns;
			}
			// Builds a new list on each call with four identifiers first (Job.JobId, Job.UserId,
			// User.UserId, Printer.PrinterId) and then every user column.
			return identifierColumns.Concat(userColumns).ToList();
		}

		//The columns that the user can interact with, from every table.
		private static readonly List<Column> userColumns = Job.UserAccessibleColumns.Concat(User.UserAccessibleColumns).Concat(Device.UserAccessibleColumns).Concat(Printer.UserAccessibleColumns).Concat(Company.UserAccessibleColumns).Concat(Transaction.UserAccessibleColumns).ToList();
		/// <summary>
		/// These four identifier columns are the only ones that ListColumns(false) adds on top of
		/// userColumns.
		/// </summary>
		private static readonly List<Column> identifierColumns = new List<Column> { Job.JobId, Job.UserId,User.UserId,Printer.PrinterId};
		/// <summary>
		/// Puts the two reporting-only columns, MonthPrinted and JobCount, first and then the
		/// per-table user lists. It is built once, the first time the outer class is initialized,
		/// and each nested class finishes its own static fields before this line reads them.
		/// </summary>
		private static readonly List<Column> reportingColumns = Job.ReportingColumns.Concat(Job.UserAccessibleColumns).Concat(User.UserAccessibleColumns).Concat(Device.UserAccessibleColumns).Concat(Printer.UserAccessibleColumns).Concat(Transaction.UserAccessibleColumns).ToList();

		#endregion

		/// <summary>
		/// A list of all available columns that can be used with reporting.
		/// </summary>
		/// <returns></returns>
		public static List<Column> ListReportingColumns()
		{
			//The reporting only columns followed by the user columns.
			return reportingColumns;
		}
	}
}
