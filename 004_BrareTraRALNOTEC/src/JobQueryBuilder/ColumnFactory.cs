/*
 * Holds the catalog of columns a job query can use. A static list of built-in columns is shared by
 * every instance, and each instance keeps its own lists of custom field, local, hot folder and
 * generic connector columns. A factory is created from optional search criteria and, through one
 * constructor, a set of custom field ids. Lookup methods then find columns by name, or find a
 * custom field by id in one of four forms: id, code, description, or code with description.
 */
using System;
using System.Collections.Generic;

using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
	internal class ColumnFactory
	{
		/// <summary>
		/// Table name used for custom field columns. It is internal, so other classes in the same
		/// assembly can refer to it.
		/// </summary>
		internal const string CustomFieldTableName = "CustomField";

		/// <summary>
		/// Built-in columns, each pairing a Table with an alias constant and a value type. Because
		/// the field is static, the list is created once and shared by every factory. readonly
		/// fixes only the reference; the list itself stays mutable, so adding or removing entries
		/// changes it for all instances. Most entries carry no attribute flag. Ownership rule id
		/// and name use AggregationLevel4, printer id and printer alias use AggregationLevel2,
		/// printer group uses AggregationLevel5 and zero level group uses AggregationLevel7, while
		/// printer name has no flag. CodewordCost holds twelve decimal columns: a system and an
		/// application variant of total, black, color, color toning, color output and additional
		/// ink cost.
		/// </summary>
		internal static readonly List<Column> DefaultColumnsList = new List<Column>
			{
				new Column(Table.DateTime, PAJobReportingProcedures.DatetimeColumnAlias, PAColumnType.DateTimeType),
				new Column(Table.Document, PAProcedureMetadata.DocumentNameAlias, PAColumnType.StringType),
				new Column(Table.DocumentSize, PAProcedureMetadata.DocumentSizeAlias, PAColumnType.IntType),
				new Column(Table.Codeword, PAProcedureMetadata.CodewordAlias, PAColumnType.StringType),
				new Column(Table.Codeword, PAProcedureMetadata.CodewordNameAlias, PAColumnType.StringType),
				new Column(Table.CodewordId, PAProcedureMetadata.CodewordIdAlias, PAColumnType.IntType),
				new Column(Table.Fax, PAProcedureMetadata.FaxCoverPageColumnAlias, PAColumnType.BoolType),
				new Column(Table.Fax, PAProcedureMetadata.FaxColorColumnAlias, PAColumnType.BoolType),
				new Column(Table.Fax, PAProcedureMetadata.FaxResolutionColumnAlias, PAColumnType.StringType),
				new Column(Table.Fax, PAProcedureMetadata.FaxOriginalPagesColumnAlias, PAColumnType.IntType),

				new Column(Table.Filetype, PAProcedureMetadata.FiletypeColumnAlias, PAColumnType.StringType),
				new Column(Table.FiletypeId, PAProcedureMetadata.FiletypeIdColumnAlias, PAColumnType.IntType),
				new Column(Table.JobIndex, PAProcedureMetadata.JobIndexColumnAlias, PAColumnType.IntType),
				new Column(Table.JobDetails, PAProcedureMetadata.JobTypeColumnAlias, PAColumnType.StringType),
				new Column(Table.JobDetails, PAProcedureMetadata.JobTypeIdColumnAlias, PAColumnType.IntType),
				new Column(Table.JobDetails, PAProcedureMetadata.JobSourceColumnAlias, PAColumnType.StringType),
				new Column(Table.LocalUser, PAProcedureMetadata.LocalUserIdColumnAlias, PAColumnType.IntType),
				new Column(Table.LocalUser, PAProcedureMetadata.LocalUserNameColumnAlias, PAColumnType.StringType),
				new Column(Table.LocalUser, PAProcedureMetadata.LocalUserDepartmentIdColumnAlias, PAColumnType.IntType),
				new Column(Table.LocalUser, PAProcedureMetadata.LocalUserDepartmentNameColumnAlias, PAColumnType.StringType),
				new Column(Table.Network, PAProcedureMetadata.NetworkIdColumnAlias, PAColumnType.IntType),
				new Column(Table.Network, PAProcedureMetadata.NetworkNameColumnAlias, PAColumnType.StringType),
				new Column(Table.OEMGroup, PAProcedureMetadata.OEMGroupIdColumnAlias, PAColumnType.IntType),
				new Column(Table.OEMGroup, PAProcedureMetadata.OEMGroupNameColumnAlias, PAColumnType.StringType),
				new Column(Table.OnBehalf, PAProcedureMetadata.OnBehalfUserIdColumnAlias, PAColumnType.IntType),
				new Column(Table.OnBehalf, PAProcedureMetadata.OnBehalfDocumentOwnerColumnAlias, PAColumnType.StringType),
				new Column(Table.Ownership, PAProcedureMetadata.OwnerIdColumnAlias, PAColumnType.IntType),
				new Column(Table.Ownership, PAProcedureMetadata.OwnerColumnAlias, PAColumnType.StringType),
				new Column(Table.Ownership, PAProcedureMetadata.OwnerDepartmentIdColumnAlias, PAColumnType.IntType),
				new Column(Table.Ownership, PAProcedureMetadata.OwnerDepartmentNameColumnAlias, PAColumnType.StringType),
				new Column(Table.Ownership, PAProcedureMetadata.OwnershipRuleRuleIdColumnAlias, PAColumnType.IntType, PAJobColumnAttributes.AggregationLevel4),
				new Column(Table.Ownership, PAProcedureMetadata.OwnershipRuleRuleNameColumnAlias, PAColumnType.StringType, PAJobColumnAttributes.AggregationLevel4),
				new Column(Table.Printer, PAProcedureMetadata.PrinterIdColumnAlias, PAColumnType.IntType, PAJobColumnAttributes.AggregationLevel2),
				new Column(Table.Printer, PAProcedureMetadata.PrinterNameColumnAlias, PAColumnType.StringType),
				new Column(Table.PrinterAlias, PAProcedureMetadata.PrinterAliasColumnAlias, PAColumnType.StringType, PAJobColumnAttributes.AggregationLevel2),
				new Column(Table.PrinterGroup, PAProcedureMetadata.PrinterGroupIdColumnAlias, PAColumnType.IntType, PAJobColumnAttributes.AggregationLevel5),
				new Column(Table.PrinterGroup, PAProcedureMetadata.PrinterGroupNameColumnAlias, PAColumnType.StringType, PAJobColumnAttributes.AggregationLevel5),
				new Column(Table.QueueName, PAProcedureMetadata.QueueNameAlias, PAColumnType.StringType),
				new Column(Table.ZeroLevelGroup, PAProcedureMetadata.ZeroLevelGroupIdColumnAlias, PAColumnType.IntType, PAJobColumnAttributes.AggregationLevel7),
				new Column(Table.ZeroLevelGroup, PAProcedureMetadata.ZeroLevelGroupNameColumnAlias, PAColumnType.StringType, PAJobColumnAttributes.AggregationLevel7),
				new Column(Table.Report, PAJobReportingProcedures.PageSideColumnAlias, PAColumnType.StringType),
				new Column(Table.Report, PAJobReportingProcedures.PaperSizeColumnAlias, PAColumnType.StringType),
				new Column(Table.Report, PAJobReportingProcedures.OrientationColumnAlias, PAColumnType.StringType),
				new Column(Table.State, PAProcedureMetadata.StateIdColumnAlias, PAColumnType.IntType),
				new Column(Table.State, PAProcedureMetadata.StateColumnAlias, PAColumnType.StringType),
				new Column(Table.SubType, PAProcedureMetadata.SubtypeIdColumnAlias, PAColumnType.IntType),
				new Column(Table.SubType, PAProcedureMetadata.SubtypeColumnAlias, PAColumnType.StringType),
				new Column(Table.Report, PAProcedureMetadata.TotalCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.Report, PAProcedureMetadata.BlackCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.Report, PAProcedureMetadata.ColorCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.Report, PAJobReportingProcedures.ColorToningCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.Report, PAJobReportingProcedures.ColorOutputCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.Report, PAJobReportingProcedures.AdditionalInkCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.Report, PAProcedureMetadata.TotalImpressionsColumnAlias, PAColumnType.IntType),
				new Column(Table.Report, PAProcedureMetadata.BlackImpressionsColumnAlias, PAColumnType.IntType),
				new Column(Table.Report, PAProcedureMetadata.ColorImpressionsColumnAlias, PAColumnType.IntType),
				new Column(Table.Report, PAJobReportingProcedures.ColorToningImpressionsColumnAlias, PAColumnType.IntType),
				new Column(Table.Report, PAJobReportingProcedures.ColorOutputImpressionsColumnAlias, PAColumnType.IntType),
				new Column(Table.Report, PAJobReportingProcedures.AdditionalInkImpressionsColumnAlias, PAColumnType.IntType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordTotalSystemCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordBlackSystemCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordColorSystemCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordColorToningSystemCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordColorOutputSystemCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordAdditionalInkSystemCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordTotalApplicationCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordBlackApplicationCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordColorApplicationCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordColorToningApplicationCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordColorOutputApplicationCostColumnAlias, PAColumnType.DecimalType),
				new Column(Table.CodewordCost, PAJobReportingProcedures.CodewordAdditionalInkApplicationCostColumnAlias, PAColumnType.DecimalType)
			};

		/// <summary>
		/// Search criteria given to the constructor. Both constructors default it to null, so it
		/// may be absent.
		/// </summary>
		private readonly JobSearchCriteria _criteria;
		/// <summary>
		/// Custom field ids supplied through the first constructor; the second constructor takes
		/// none.
		/// </summary>
		private readonly List<int> _customFieldIds;

		/// <summary>
		/// Per-instance lists, kept apart from the static defaults. They are not readonly, so they
		/// can be assigned after construction.
		/// </summary>
		private List<CustomFieldColumn> _customFieldColumns;
		private List<Column> _localColumns;
		private List<Column> _hotFolderColumns;
		private List<Column> _genericConnectorColumns;

		/// <summary>
		/// criteria defaults to null, so a factory can be built from custom field ids alone.
		/// </summary>
		public ColumnFactory(IEnumerable<int> customFieldIds, JobSearchCriteria criteria = null)
		{
		}

		public ColumnFactory(JobSearchCriteria criteria = null)
		{
		}

		/// <summary>
		/// This method and the three that follow take the same custom field id, and each names a
		/// different form of that field: its id, code, description, or code with description.
		/// </summary>
		public CustomFieldColumn FindIdColumn(int customFieldId)
		{
			return null;
		}

		public CustomFieldColumn FindCodeColumn(int customFieldId)
		{
			return null;
		}

		public CustomFieldColumn FindDescriptionColumn(int customFieldId)
		{
			return null;
		}

		public CustomFieldColumn FindCodeWithDescriptionColumn(int customFieldId)
		{
			return null;
		}

		/// <summary>
		/// Takes the same userOnly flag as GetAllColumns, with the same default of true.
		/// </summary>
		public Column FindColumn(string columnName, bool userOnly = true)
		{
			return null;
		}

		/// <summary>
		/// Plural form of FindColumn, taking a list of names and returning a List. Unlike
		/// FindColumn, it has no userOnly parameter.
		/// </summary>
		public List<Column> FindColumns(List<string> columnNames)
		{
			return null;
		}

		/// <summary>
		/// userOnly defaults to true here as well, so callers wanting every column must pass false.
		/// </summary>
		public IEnumerable<Column> GetAllColumns(bool userOnly = true)
		{
			return null;
		}

		public IEnumerable<Column> GetReportingColumns()
		{
			return null;
		}

		public List<CustomFieldColumn> GetCustomFieldColumns()
		{
			return null;
		}

		/// <summary>
		/// Static, so it can be called without custom field ids or criteria, and it cannot read any
		/// instance field.
		/// </summary>
		public static List<Column> GetDeprecatedColumns()
		{
			return null;
		}

		private List<Column> GetSystemColumns()
		{
			return null;
		}

		/// <summary>
		/// Private builder whose name matches the _genericConnectorColumns field.
		/// </summary>
		private List<Column> GetGenericConnectorColumns()
		{
			return null;
		}

		/// <summary>
		/// Private builder whose name matches the _hotFolderColumns field.
		/// </summary>
		private List<Column> GetHotFolderColumns()
		{
			return null;
		}

		/// <summary>
		/// Carries the kind of custom field column as a PAJobColumnAttributes value, the same flags
		/// type that Column stores in Attributes.
		/// </summary>
		private CustomFieldColumn BuildCustomFieldColumn(int customFieldId, PAJobColumnAttributes customFieldType)
		{
			return null;
		}

		/// <summary>
		/// Takes the reporting columns as a List and returns nothing, so any change lands on the
		/// columns or the list passed in. GetReportingColumns returns an IEnumerable, which a
		/// caller would have to turn into a List before passing it here.
		/// </summary>
		private void UpdatePriorityOfCustomFieldColumns(List<Column> reportingColumns)
		{
		}

		/// <summary>
		/// Builds one Column from a name alone, whereas each DefaultColumnsList entry names its
		/// Table and value type explicitly.
		/// </summary>
		private Column CreateLocalColumn(string columnName)
		{
			return null;
		}
	}
}
