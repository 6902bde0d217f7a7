/*
 * Extends the partial ColumnDefinitions with report-facing aliases of job columns and with small
 * groups, each a pair of lists: ResultKeys and ValueToCollectionItems. Many fields are references
 * to columns or lists defined elsewhere in the class rather than new objects, so one Column or
 * List instance can appear under several names. Lists assigned from another field are the same
 * instance, so a change to one shows in every group that shares it; Group.Of builds a fresh list
 * on each call.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// The column groups the column factory offers to the report designer and to reporting, on the
    /// schema's tables (BrareTra.sql): a group's result keys identify its rows, its collection items
    /// are the columns a report loads.
    /// </summary>
    abstract partial class ColumnDefinitions
    {
        // apart from the outer class, whose initializer reads the job columns
        private abstract class Tables
        {
            /// <summary>
            /// The alias given here ("ps", "g", "jcv") is the prefix the column expressions below
            /// use.
            /// </summary>
            internal static readonly Table PaperSize = new Table("PaperSize", "ps", "Description", "PaperSize");
            internal static readonly Table Group = new Table("Group", "g", "GroupId", "CompanyId");
            internal static readonly Table CustomValue = new Table("JobCustomValue", "jcv", "JobId");
        }

        internal abstract partial class Job
        {
            internal static readonly Column CreatedDateTime = new Column(TableDefinitions.JobTable, "j.DatePrinted", PAColumnType.DateTime, 4);
            /// <summary>
            /// This is the same column as CreatedDateTime, with DESC in its expression, so sorting
            /// by it puts the newest jobs first.
            /// </summary>
            internal static readonly Column CreatedDateTimeReverse = new Column(TableDefinitions.JobTable, "j.DatePrinted DESC", PAColumnType.DateTime, 4);
            /// <summary>
            /// These aliases are the same Column objects as the job columns they name; PageCount
            /// and TotalPages, for example, are both LogicalPages.
            /// </summary>
            internal static readonly Column PageCount = LogicalPages, PageCountMono = LogicalBWPages, PageCountColor = LogicalColorPages, TotalPages = LogicalPages;
            internal static readonly Column ColorJob = IsColor, DuplexJob = IsDuplex, MediaSize = PaperSize, SheetsPrinted = CountAsPhysical;
            internal static readonly Column PageCost = ActualBWUnitCost, PaperCost = ActualColorUnitCost, MediaSubtotal = ActualAddedCosts, GrandTotalCost = TotalCost;
            internal static readonly Column NonPrintingPages = new Column(TableDefinitions.JobTable, "j.PhysicalPages", PAColumnType.Integer, 31);
            internal static readonly Column MediaWeight = new Column(TableDefinitions.JobTable, "j.PageUnits", PAColumnType.DisplayUnit, 32);
            /// <summary>
            /// The ".0" makes SQL divide in decimals rather than truncate integers: Width 8.5,
            /// Height 11 and Pages 2 give 187 / 144.0, about 1.30.
            /// </summary>
            internal static readonly Column TotalSqFeet = new Column("j.[Width] * j.[Height] * j.[Pages] / 144.0");
            /// <summary>
            /// Width 210, Height 297 and Pages 1 give 62370 / 1000000.0, which is 0.06237.
            /// </summary>
            internal static readonly Column TotalSqMeters = new Column("j.[Width] * j.[Height] * j.[Pages] / 1000000.0");
            internal static readonly Column CostCenter = new Column(TableDefinitions.JobTable, "j.TrackOption", PAColumnType.Integer, 33);
            /// <summary>
            /// This column belongs to the JobCustomValue table ("jcv"), not to the job table.
            /// </summary>
            internal static readonly Column Lookup = new Column(Tables.CustomValue, "jcv.ValueId", PAColumnType.Integer, PAJobColumnAttributes.Lookup);
            internal static readonly Column Signature = new Column(TableDefinitions.JobTable, "j.UserModified", PAColumnType.String, 34);
            /// <summary>
            /// This reads j.CompanyId, the same column that Client and ClientDepartment use as
            /// their key.
            /// </summary>
            internal static readonly Column ClientDepartmentId = new Column(TableDefinitions.JobTable, "j.CompanyId", PAColumnType.Integer, PAJobColumnAttributes.Identifier);
            internal static readonly Column BillableFlag = Accounted, BillableCode = Transaction.AccountingCode;
            /// <summary>
            /// This is the same list instance as UserAccessibleColumns, so a change to either shows
            /// in both.
            /// </summary>
            internal static readonly List<Column> ValueToCollectionItems = UserAccessibleColumns;
        }

        internal abstract partial class User
        {
            /// <summary>
            /// User rows are keyed by UserId alone.
            /// </summary>
            internal static readonly List<Column> ResultKeys = new List<Column> { UserId };
            internal static readonly List<Column> ValueToCollectionItems = UserAccessibleColumns;
        }

        /// <summary>A group of columns: the keys of its rows and the columns reports load.</summary>
        internal abstract class Group
        {
            /// <summary>
            /// Of() with no arguments gives an empty list, which MediaType and DeviceFunction use
            /// as their keys.
            /// </summary>
            internal static List<Column> Of(params Column[] columns) => new List<Column>(columns);
        }

        /// <summary>
        /// ClientUser shares both of User's lists as the same instances.
        /// </summary>
        internal abstract class ClientUser { internal static readonly List<Column> ResultKeys = User.ResultKeys, ValueToCollectionItems = User.ValueToCollectionItems; }
        /// <summary>
        /// Client and ClientDepartment are both keyed on the job's CompanyId.
        /// </summary>
        internal abstract class Client { internal static readonly List<Column> ResultKeys = Group.Of(Job.CompanyId), ValueToCollectionItems = Company.UserAccessibleColumns; }
        internal abstract class DeviceModel { internal static readonly List<Column> ResultKeys = Group.Of(Job.DeviceId), ValueToCollectionItems = Printer.UserAccessibleColumns; }
        /// <summary>
        /// Its only loaded column is the group table's name, taken from Department below.
        /// </summary>
        internal abstract class ClientDepartment { internal static readonly List<Column> ResultKeys = Group.Of(Job.CompanyId), ValueToCollectionItems = Group.Of(Department.Name); }
        internal abstract class Department { internal static readonly Column Name = new Column(Tables.Group, "g.Name", PAColumnType.String); }
        internal abstract class MediaSize
        {
            internal static readonly Column Name = new Column(Tables.PaperSize, "ps.Description", PAColumnType.PaperSize);
            /// <summary>
            /// Keyed on the job's paper size, it loads that size together with the page width,
            /// height and units.
            /// </summary>
            internal static readonly List<Column> ResultKeys = Group.Of(Job.PaperSize), ValueToCollectionItems = Group.Of(Job.PaperSize, Job.PageWidth, Job.PageHeight, Job.PageUnits);
        }
        internal abstract class MediaType
        {
            /// <summary>
            /// Name is the job's paper-size column, and Description is the paper-size table's
            /// description.
            /// </summary>
            internal static readonly Column Name = Job.PaperSize, Description = MediaSize.Name;
            internal static readonly List<Column> ResultKeys = Group.Of(), ValueToCollectionItems = Group.Of(Name, Description);
        }
        internal abstract class JobType
        {
            /// <summary>
            /// The description comes from the transaction table ("t").
            /// </summary>
            internal static readonly Column DisplayNameFallback = new Column(TableDefinitions.TransactionTable, "t.Description", PAColumnType.String);
            internal static readonly List<Column> ResultKeys = Group.Of(Job.JobType), ValueToCollectionItems = Group.Of(Job.JobType, DisplayNameFallback);
        }
        internal abstract class DeviceFunction
        {
            /// <summary>
            /// FunctionType is the job's JobType column; FunctionTypeDisplay is the same Column
            /// object as JobType.DisplayNameFallback.
            /// </summary>
            internal static readonly Column FunctionType = Job.JobType, FunctionTypeDisplay = JobType.DisplayNameFallback;
            internal static readonly List<Column> ResultKeys = Group.Of(), ValueToCollectionItems = Group.Of(FunctionType);
        }
        internal abstract class CustomField
        {
            /// <summary>
            /// ValueToCollectionItems is the same list as ResultKeys, and CustomFieldWithLookup
            /// shares this list too.
            /// </summary>
            internal static readonly List<Column> ResultKeys = Group.Of(Job.Lookup), ValueToCollectionItems = ResultKeys;
        }
        internal abstract class CustomFieldWithLookup { internal static readonly List<Column> ResultKeys = CustomField.ResultKeys, ValueToCollectionItems = ResultKeys; }
        internal abstract class CustomFieldWithDescription
        {
            /// <summary>
            /// The description column is built inline, so it exists only in this group.
            /// </summary>
            internal static readonly List<Column> ResultKeys = Group.Of(new Column(Tables.CustomValue, "jcv.Description", PAColumnType.String, PAJobColumnAttributes.CustomFieldDescription)), ValueToCollectionItems = ResultKeys;
        }
        internal abstract class CustomId
        {
            /// <summary>
            /// The FieldId column is likewise built inline and is used only here.
            /// </summary>
            internal static readonly List<Column> ResultKeys = Group.Of(new Column(Tables.CustomValue, "jcv.FieldId", PAColumnType.Integer, PAJobColumnAttributes.CustomFieldId)), ValueToCollectionItems = ResultKeys;
        }
        /// <summary>
        /// JobOverride is keyed on the job's TotalCost.
        /// </summary>
        internal abstract class JobOverride { internal static readonly List<Column> ResultKeys = Group.Of(Job.TotalCost), ValueToCollectionItems = ResultKeys; }
    }
}
