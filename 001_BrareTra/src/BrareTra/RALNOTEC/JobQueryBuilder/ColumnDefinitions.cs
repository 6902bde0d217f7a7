/*
 * Builds a static catalog of query columns for jobs, users, devices, printers, companies and
 * transactions. Each column object pairs a table, an alias-qualified SQL key, a value type, a
 * number and attributes. Nested classes group the columns by table, and each exposes a
 * UserAccessibleColumns list. The outer class concatenates those lists into a general repository,
 * plus a reporting repository that puts the aggregate job columns first. FindColumn searches the
 * general repository, then the reporting one, and otherwise wraps the key as a new literal column.
 * ListColumns and ListReportingColumns hand back the repository instances themselves.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Collection of column definitions
    /// </summary>
    abstract partial class ColumnDefinitions
    {
        /// <summary>
        /// Repository of all column definitions
        /// </summary>
        private static readonly List<Column> _columnDefs = ColumnDefinitions.Job.UserAccessibleColumns
                .Concat(ColumnDefinitions.User.UserAccessibleColumns)
                .Concat(ColumnDefinitions.Device.UserAccessibleColumns)
                .Concat(ColumnDefinitions.Printer.UserAccessibleColumns)
                .Concat(ColumnDefinitions.Company.UserAccessibleColumns)
                .Concat(ColumnDefinitions.Transaction.UserAccessibleColumns)
                .ToList();

        /// <summary>
        /// Colum definitions with database only columns
        /// </summary>
        private static readonly List<Column> _dbColumnDefs = new List<Column>{
            ColumnDefinitions.Job.JobId,
            ColumnDefinitions.Job.UserId,
            ColumnDefinitions.User.UserId,
            ColumnDefinitions.Printer.PrinterId
        };

        /// <summary>
        /// Repository of reporting-exclusive column definitions
        /// </summary>
        private static readonly List<Column> _columnReportDefs = ColumnDefinitions.Job.ReportingColumns
                .Concat(ColumnDefinitions.Job.UserAccessibleColumns)
                .Concat(ColumnDefinitions.User.UserAccessibleColumns)
                .Concat(ColumnDefinitions.Device.UserAccessibleColumns)
                .Concat(ColumnDefinitions.Printer.UserAccessibleColumns)
                .Concat(ColumnDefinitions.Transaction.UserAccessibleColumns)
                .ToList();

        /// <summary>
        /// Job column definitions.
        /// </summary>
        internal abstract partial class Job
        {
            /// <summary>
            /// Static field initializers run in declaration order, so every column field in this
            /// class must stay above the UserAccessibleColumns and ReportingColumns lists; moved
            /// below them, the lists would capture null references. JobId and UserId are marked
            /// Identifier and also appear in the outer class's database-only list.
            /// </summary>
            internal static readonly Column JobId = new Column(TableDefinitions.JobTable, "j.JobId", PAColumnType.Integer, 0, PAJobColumnAttributes.Identifier);
            /// <summary>
            /// Keyed j.UserId, which is distinct from User.UserId (u.UserId), so the job side and
            /// the user side of the same id can both be named.
            /// </summary>
            internal static readonly Column UserId = new Column(TableDefinitions.JobTable, "j.UserId", PAColumnType.Integer, 1, PAJobColumnAttributes.Identifier);
            /// <summary>
            /// Uses the constructor overload without a number, as TransactionFrom does. The numbers
            /// of the other per-row job columns therefore run 0 through 30 with no slot for these
            /// two.
            /// </summary>
            internal static readonly Column DeviceId = new Column(TableDefinitions.JobTable, "j.DeviceId", PAColumnType.Integer, PAJobColumnAttributes.Identifier);
            internal static readonly Column CompanyId = new Column(TableDefinitions.JobTable, "j.CompanyId", PAColumnType.Integer, 2, PAJobColumnAttributes.Identifier);
            /// <summary>
            /// Property names and stored column names differ here and below: DocumentName reads
            /// j.DocumentRaw, ComputerName reads j.ComputerRaw, TransactionFrom reads j.Filename
            /// and ActualAddedCosts reads j.ActualAddedCost1. When tracing SQL, search by key text
            /// rather than by field name.
            /// </summary>
            internal static readonly Column DocumentName = new Column (TableDefinitions.JobTable, "j.DocumentRaw", PAColumnType.DocumentName, 3, PAJobColumnAttributes.None);
            /// <summary>
            /// Holds the raw printing date; DayPrinted and MonthPrinted are String columns derived
            /// from this same date.
            /// </summary>
            internal static readonly Column DatePrinted = new Column(TableDefinitions.JobTable, "j.DatePrinted", PAColumnType.DateTime, 4, PAJobColumnAttributes.None);
            /// <summary>
            /// A DateNameColumn takes only its key. Its constructor fixes the table to the job
            /// table and the type to String, and sets no number or attributes.
            /// </summary>
            internal static readonly DateNameColumn DayPrinted = new DateNameColumn("j.DayPrinted");
            internal static readonly Column ProcessName = new Column(TableDefinitions.JobTable, "j.Process", PAColumnType.AppProcess, 5, PAJobColumnAttributes.None);
            internal static readonly Column ComputerName = new Column(TableDefinitions.JobTable, "j.ComputerRaw", PAColumnType.MachineName, 6, PAJobColumnAttributes.None);
            internal static readonly Column Comments = new Column(TableDefinitions.JobTable, "j.Comments", PAColumnType.String, 7, PAJobColumnAttributes.None);
            internal static readonly Column PaperSize = new Column(TableDefinitions.JobTable, "j.Paper", PAColumnType.PaperSize, 8, PAJobColumnAttributes.None);
            /// <summary>
            /// The square brackets delimit Width, Height and Pages as T-SQL identifiers and are
            /// part of the key text, so keep them when editing these keys.
            /// </summary>
            internal static readonly Column PageWidth = new Column(TableDefinitions.JobTable, "j.[Width]", PAColumnType.Double, 9, PAJobColumnAttributes.None);
            internal static readonly Column PageHeight = new Column(TableDefinitions.JobTable, "j.[Height]", PAColumnType.Double, 10, PAJobColumnAttributes.None);
            internal static readonly Column PageUnits = new Column(TableDefinitions.JobTable, "j.PageUnit", PAColumnType.DisplayUnit, 11, PAJobColumnAttributes.None);
            /// <summary>
            /// IsColor and IsDuplex are typed Integer, while Accounted further down is typed
            /// Boolean.
            /// </summary>
            internal static readonly Column IsColor = new Column(TableDefinitions.JobTable, "j.IsColor", PAColumnType.Integer, 12, PAJobColumnAttributes.None);
            internal static readonly Column IsDuplex = new Column(TableDefinitions.JobTable, "j.IsDuplex", PAColumnType.Integer, 13, PAJobColumnAttributes.None);
            internal static readonly Column NUpCount = new Column(TableDefinitions.JobTable, "j.NUpCount", PAColumnType.Integer, 14, PAJobColumnAttributes.None);
            internal static readonly Column LogicalPages = new Column(TableDefinitions.JobTable, "j.[Pages]", PAColumnType.Integer, 15, PAJobColumnAttributes.None);
            /// <summary>
            /// Black-and-white and color logical page counts come from j.ColorOff and j.ColorOn
            /// respectively.
            /// </summary>
            internal static readonly Column LogicalBWPages = new Column(TableDefinitions.JobTable, "j.ColorOff", PAColumnType.Integer, 16, PAJobColumnAttributes.None);
            internal static readonly Column LogicalColorPages = new Column(TableDefinitions.JobTable, "j.ColorOn", PAColumnType.Integer, 17, PAJobColumnAttributes.None);
            internal static readonly Column Copies = new Column(TableDefinitions.JobTable, "j.Copies", PAColumnType.Integer, 18, PAJobColumnAttributes.None);
            internal static readonly Column CountAsPhysical = new Column(TableDefinitions.JobTable, "j.CountAsPhysical", PAColumnType.Integer, 19, PAJobColumnAttributes.None);
            /// <summary>
            /// Unit totals are Double-typed, while the cost columns from ActualBWUnitCost onward
            /// are Currency-typed.
            /// </summary>
            internal static readonly Column TotalUnits = new Column(TableDefinitions.JobTable, "j.TotalUnits", PAColumnType.Double, 20, PAJobColumnAttributes.None);
            internal static readonly Column PriceOption = new Column(TableDefinitions.JobTable, "j.PriceOption", PAColumnType.PriceOption, 21, PAJobColumnAttributes.None);
            internal static readonly Column TotalBWUnits = new Column(TableDefinitions.JobTable, "j.BWUnits", PAColumnType.Double, 22, PAJobColumnAttributes.None);
            internal static readonly Column TotalColorUnits = new Column(TableDefinitions.JobTable, "j.ColorUnits", PAColumnType.Double, 23, PAJobColumnAttributes.None);
            internal static readonly Column ActualBWUnitCost = new Column(TableDefinitions.JobTable, "j.ActualBWCost", PAColumnType.Currency, 24, PAJobColumnAttributes.None);
            internal static readonly Column ActualColorUnitCost = new Column(TableDefinitions.JobTable, "j.ActualColorCost", PAColumnType.Currency, 25, PAJobColumnAttributes.None);
            internal static readonly Column ActualAddedCosts = new Column(TableDefinitions.JobTable, "j.ActualAddedCost1", PAColumnType.Currency, 26, PAJobColumnAttributes.None);
            internal static readonly Column TotalCost = new Column(TableDefinitions.JobTable, "j.ActualTotal", PAColumnType.Currency, 27, PAJobColumnAttributes.None);
            internal static readonly Column TransactionFrom = new Column(TableDefinitions.JobTable, "j.Filename", PAColumnType.String, PAJobColumnAttributes.None);
            internal static readonly Column JobType = new Column(TableDefinitions.JobTable, "j.JobMode", PAColumnType.JobType, 28, PAJobColumnAttributes.None);
            /// <summary>
            /// This is the only FlagColumn in the catalog. It reads the bit-field column
            /// j.[JobModeFlags] under the ToFile type and is built through FlagColumn's own
            /// constructor rather than Column's.
            /// </summary>
            internal static readonly FlagColumn ToFile = new FlagColumn(TableDefinitions.JobTable, "j.[JobModeFlags]", PAColumnType.ToFile, 29, PAJobColumnAttributes.None);
            internal static readonly Column Accounted = new Column(TableDefinitions.JobTable, "j.Accounted", PAColumnType.Boolean, 30, PAJobColumnAttributes.None);
            /// <summary>
            /// CONVERT style 126 renders a datetime as ISO 8601 text (yyyy-mm-ddThh:mi:ss.mmm), and
            /// varchar(7) keeps only the first seven characters. The expression therefore yields a
            /// yyyy-mm string that is equal for every job printed in the same month.
            /// </summary>
            internal static readonly DateNameColumn MonthPrinted = new DateNameColumn("CONVERT(varchar(7),j.[DatePrinted], 126)");

            /// <summary>
            /// This aggregate and JobCount are kept out of UserAccessibleColumns, so they reach
            /// callers only through ReportingColumns and the reporting repository. Their numbers,
            /// 6600 and 6601, sit far above the 0 to 30 range of the per-row job columns.
            /// </summary>
            internal static readonly Column JobIdCount = new Column(TableDefinitions.JobTable, "COUNT(j.JobId)", PAColumnType.Integer, 6600, PAJobColumnAttributes.Identifier);
            /// <summary>
            /// This column is marked AggregateOnly, while COUNT(j.JobId) above is marked
            /// Identifier. In SQL, COUNT(j.JobId) skips rows whose JobId is null, whereas COUNT(*)
            /// counts every row of the group.
            /// </summary>
            internal static readonly Column JobCount = new Column(TableDefinitions.JobTable, "COUNT(*)", PAColumnType.Integer, 6601, PAJobColumnAttributes.AggregateOnly);

            /// <summary>
            /// Call for user accessible column definitions
            /// </summary>
            internal static readonly List<Column> UserAccessibleColumns = new List<Column>
            {
                Job.JobId,
                Job.UserId,
                Job.DeviceId,
                Job.CompanyId,
                Job.DocumentName,
                Job.DatePrinted,
                Job.DayPrinted,
                Job.ProcessName,
                Job.ComputerName,
                Job.Comments,
                Job.PaperSize,
                Job.PageWidth,
                Job.PageHeight,
                Job.PageUnits,
                Job.IsColor,
                Job.IsDuplex,
                Job.NUpCount,
                Job.LogicalPages,
                Job.LogicalBWPages,
                Job.LogicalColorPages,
                Job.Copies,
                Job.CountAsPhysical,
                Job.TotalUnits,
                Job.PriceOption,
                Job.TotalBWUnits,
                Job.TotalColorUnits,
                Job.ActualBWUnitCost,
                Job.ActualColorUnitCost,
                Job.ActualAddedCosts,
                Job.TotalCost,
                Job.TransactionFrom,
                Job.JobType,
                Job.ToFile,
                Job.Accounted,
                Job.MonthPrinted
            };

            /// <summary>
            /// Reporting column definitions
            /// </summary>
            internal static readonly List<Column> ReportingColumns = new List<Column>
            {
                Job.JobIdCount,
                Job.JobCount
            };
        }

        /// <summary>
        /// User column definitions
        /// </summary>
        internal abstract partial class User
        {
            /// <summary>
            /// Built with the overload that takes no number and left out of UserAccessibleColumns.
            /// Among the lists shown, it appears only in the outer database-only list.
            /// </summary>
            internal static readonly Column UserId = new Column(TableDefinitions.UserTable, "u.UserId", PAColumnType.Integer, PAJobColumnAttributes.Identifier);
            /// <summary>
            /// User column numbers run 3 to 7 and overlap the job numbers, so a number identifies a
            /// column only together with its group.
            /// </summary>
            internal static readonly Column DisplayName = new Column(TableDefinitions.UserTable, "u.UserName", PAColumnType.String, 3, PAJobColumnAttributes.None);
            internal static readonly Column AccountNo = new Column(TableDefinitions.UserTable, "u.AccountNumber", PAColumnType.String, 4, PAJobColumnAttributes.None);
            internal static readonly Column PrimaryEmail = new Column(TableDefinitions.UserTable, "u.EmailAddress", PAColumnType.String, 5, PAJobColumnAttributes.None);
            /// <summary>
            /// Reads u.EmailAddresses, which is a different column from PrimaryEmail's
            /// u.EmailAddress.
            /// </summary>
            internal static readonly Column GoogleEmailAddresses = new Column(TableDefinitions.UserTable, "u.EmailAddresses", PAColumnType.String, 6, PAJobColumnAttributes.None);
            internal static readonly Column DateLastPrint = new Column(TableDefinitions.UserTable, "u.DateLastPrint", PAColumnType.String, 7, PAJobColumnAttributes.None);

            /// <summary>
            /// Call for user accessible column definitions
            /// </summary>
            internal static readonly List<Column> UserAccessibleColumns = new List<Column>
            {
                User.DisplayName,
                User.AccountNo,
                User.PrimaryEmail,
                User.GoogleEmailAddresses,
                User.DateLastPrint
            };
        }

        /// <summary>
        /// Device column definitions
        /// </summary>
        internal abstract class Device
        {
            /// <summary>
            /// The list below orders these as Port, Host, Name, while their numbers are 9, 10 and
            /// 8; list position and number are independent.
            /// </summary>
            internal static readonly Column Port = new Column(TableDefinitions.DeviceTable, "d.DevicePort", PAColumnType.String, 9, PAJobColumnAttributes.None);
            internal static readonly Column Host = new Column(TableDefinitions.DeviceTable, "d.DeviceHost", PAColumnType.String, 10, PAJobColumnAttributes.None);
            internal static readonly Column Name = new Column(TableDefinitions.DeviceTable, "d.DeviceName", PAColumnType.String, 8, PAJobColumnAttributes.None);
            /// <summary>
            /// DateLastJob reads d.DateLastPrint and is typed DateTime.
            /// </summary>
            internal static readonly Column DateLastJob = new Column(TableDefinitions.DeviceTable, "d.DateLastPrint", PAColumnType.DateTime, 11, PAJobColumnAttributes.None);

            /// <summary>
            /// Call for user accessible column definitions
            /// </summary>
            internal static readonly List<Column> UserAccessibleColumns = new List<Column>
            {
                Device.Port,
                Device.Host,
                Device.Name,
                Device.DateLastJob
            };
        }

        /// <summary>
        /// Printer column definitions
        /// </summary>
        internal abstract class Printer
        {
            /// <summary>
            /// Like User.UserId, this is built without a number, kept out of UserAccessibleColumns
            /// and listed only in the outer database-only list.
            /// </summary>
            internal static readonly Column PrinterId = new Column(TableDefinitions.PrinterTable, "p.PrinterId", PAColumnType.Integer, PAJobColumnAttributes.Identifier);
            internal static readonly Column ManufacturerModel = new Column(TableDefinitions.PrinterTable, "p.Manufacturer", PAColumnType.String, 18, PAJobColumnAttributes.None);
            /// <summary>
            /// Uses the dedicated ConnectionType value type rather than String.
            /// </summary>
            internal static readonly Column ConnectionType = new Column(TableDefinitions.PrinterTable, "p.ConnectionType", PAColumnType.ConnectionType, 14, PAJobColumnAttributes.None);
            internal static readonly Column AccountNo = new Column(TableDefinitions.PrinterTable, "p.AccountNumber", PAColumnType.String, 12, PAJobColumnAttributes.None);
            internal static readonly Column MacAddress = new Column(TableDefinitions.PrinterTable, "p.MacAddress", PAColumnType.String, 15, PAJobColumnAttributes.None);
            internal static readonly Column AssetNumber = new Column(TableDefinitions.PrinterTable, "p.AssetId", PAColumnType.String, 16, PAJobColumnAttributes.None);
            internal static readonly Column Location = new Column(TableDefinitions.PrinterTable, "p.Location", PAColumnType.String, 19, PAJobColumnAttributes.None);
            internal static readonly Column ColorDevice = new Column(TableDefinitions.PrinterTable, "p.IsColorDevice", PAColumnType.String, 17, PAJobColumnAttributes.None);
            internal static readonly Column DuplexDevice = new Column(TableDefinitions.PrinterTable, "p.IsDuplexDevice", PAColumnType.String, 18, PAJobColumnAttributes.None);

            /// <summary>
            /// Declared but absent from UserAccessibleColumns, so neither repository holds this
            /// instance and FindColumn never returns it.
            /// </summary>
            internal static readonly Column AdvancedMatching = new Column(TableDefinitions.PrinterTable, "p.AdvancedMatching", PAColumnType.String, 18, PAJobColumnAttributes.None);

            /// <summary>
            /// Call for user accessible column definitions
            /// </summary>
            internal static readonly List<Column> UserAccessibleColumns = new List<Column>
            {
                Printer.ManufacturerModel,
                Printer.ConnectionType,
                Printer.AccountNo,
                Printer.MacAddress,
                Printer.AssetNumber,
                Printer.Location,
                Printer.ColorDevice,
                Printer.DuplexDevice
            };
        }

        /// <summary>
        /// Company column definitions
        /// </summary>
        internal abstract class Company
        {
            /// <summary>
            /// Company columns are in the general repository but not in the reporting one.
            /// ListReportingColumns therefore omits them, while FindColumn still resolves them from
            /// the general repository.
            /// </summary>
            internal static readonly Column Name = new Column(TableDefinitions.CompanyTable, "c.Name", PAColumnType.String, 1, PAJobColumnAttributes.None);
            internal static readonly Column MergeCode = new Column(TableDefinitions.CompanyTable, "c.MergeCode", PAColumnType.String, 2, PAJobColumnAttributes.None);

            /// <summary>
            /// Call for user accessible column definitions
            /// </summary>
            internal static readonly List<Column> UserAccessibleColumns = new List<Column>
            {
                Company.Name,
                Company.MergeCode
            };
        }

        /// <summary>
        /// Transaction column definitions
        /// </summary>
        internal abstract class Transaction
        {
            /// <summary>
            /// Built without a number; it is the only transaction column, and both repositories
            /// include it.
            /// </summary>
            internal static readonly Column AccountingCode = new Column(TableDefinitions.TransactionTable, "t.TransactionCode", PAColumnType.String, PAJobColumnAttributes.None);

            /// <summary>
            /// Call for user accessible column definitions
            /// </summary>
            internal static readonly List<Column> UserAccessibleColumns = new List<Column>
            {
                Transaction.AccountingCode
            };
        }

        #region Methods

        /// <summary>
        /// Returns the deprecated column definitions.
        /// </summary>
        public static List<Column> ListDeprecatedColumns()
        {
            return null;
        }
        /// <summary>
        /// Find a column with the given key.
        /// </summary>
        public static Column FindColumn(string key, bool userOnly)
        {
            //Try to find missing column as literal SQL statement.
            // This enables a query to also accept SQL functions as columns.
            //SQL injection is possible; you need admin rights to query.
            return _columnDefs.SingleOrDefault(x => x.Name == key) ??
                _columnReportDefs.SingleOrDefault(x => x.Name == key) ??
                new Column(key);
        }

        /// <summary>
        /// Returns a list of all column definitions.
        /// </summary>
        public static List<Column> ListColumns(bool userOnly)
        {
            // Returns the repository list itself rather than a copy, and FindColumn searches this
            // same list first. Adding or removing entries through the returned list changes
            // lookups for every later caller. FindColumn uses SingleOrDefault, which throws if two
            // entries share a Name.
            return _columnDefs;
        }

        /// <summary>
        /// Returns a list of all column definitions for only JQB reporting.
        /// </summary>
        public static List<Column> ListReportingColumns()
        {
            // Returns the shared reporting list, which begins with JobIdCount and JobCount and
            // then holds the same job, user, device, printer and transaction instances as the
            // general list. Because FindColumn consults this list only after the general list
            // misses, it adds just the two aggregates. For example, JobCount's name misses the
            // general list and matches here. A key that matches neither list becomes new
            // Column(key), a fresh object on every call.
            return _columnReportDefs;
        }

        #endregion
    }
}
