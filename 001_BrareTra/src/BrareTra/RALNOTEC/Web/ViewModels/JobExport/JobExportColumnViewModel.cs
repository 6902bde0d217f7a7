using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

using BrareTra.RALNOTEC.Web.ViewModels.JobExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport {
	/// <summary>
	/// Holds the settings for one export column as edited on screen. Every field is a plain get/set
	/// with no checks, so width, padding and justification values arrive unvalidated.
	/// </summary>
	public class JobExportColumnViewModel {
		private PAJobExportOutputType _ReportType;
		public PAJobExportOutputType ReportType
		{
			get { return _ReportType; }
			set { _ReportType = value; } 
		}

		/// <summary>
		/// Starts true, so a new column is treated as part of a template unless the caller clears
		/// it.
		/// </summary>
		private bool _ForTemplate = true;
		public bool ForTemplate
		{
			get { return _ForTemplate; }
			set { _ForTemplate = value; } 
		}

		private PAAggregationType _AggregationType;
		public PAAggregationType AggregationType
		{
			get { return _AggregationType; }
			set { _AggregationType = value; } 
		}

		/// <summary>
		/// Null until a caller assigns it; nothing here fills it.
		/// </summary>
		private List<JobColumn> _AvailableColumns;
		public List<JobColumn> AvailableColumns
		{
			get { return _AvailableColumns; }
			set { _AvailableColumns = value; } 
		}

		private string _ColumnKey;
		public string ColumnKey
		{
			get { return _ColumnKey; }
			set { _ColumnKey = value; } 
		}
	
		private PAColumnType _ColumnType;
		public PAColumnType ColumnType {  
			get { return _ColumnType; }  
			set { _ColumnType = value; }  
		}

		private int _CustomFieldId;
		public int CustomFieldId {  
			get { return _CustomFieldId; }  
			set { _CustomFieldId = value; }  
		}

		private string _DisplayName;
		public string DisplayName {  
			get { return _DisplayName; }  
			set { _DisplayName = value; }  
		}

		/// <summary>
		/// Text for a column flagged by IsDummyColumn.
		/// </summary>
		private string _DummyText;
		public string DummyText {  
			get { return _DummyText; }  
			set { _DummyText = value; }  
		}

		private string _HeaderText;
		public string HeaderText {  
			get { return _HeaderText; }  
			set { _HeaderText = value; }  
		}

		private bool _IsDummyColumn;
		public bool IsDummyColumn {  
			get { return _IsDummyColumn; }  
			set { _IsDummyColumn = value; }  
		}

		private bool _IsTotalable;
		public bool IsTotalable
		{
			get { return _IsTotalable; }
			set { _IsTotalable = value; } 
		}

		private PAJustificationType _Justification;
		public PAJustificationType Justification {  
			get { return _Justification; }  
			set { _Justification = value; }  
		}

		/// <summary>
		/// Kept as a string rather than a char, so no length is enforced here.
		/// </summary>
		private string _Padding;
		public string Padding {  
			get { return _Padding; }  
			set { _Padding = value; }  
		}

		private PAColumnAction _ColumnAction;
		public PAColumnAction ColumnAction {  
			get { return _ColumnAction; }  
			set { _ColumnAction = value; }  
		}

		/// <summary>The column's name, action and total as the column list's rows read them.</summary>
		// The add-column list's row (ASP ColumnListEdit): the exporter's kind and the column's output.
		public int JobExportKey { get; set; }
		public string DisplayText { get; set; }
		public JobExporterKind ExporterType { get; set; }
		public JobExporterKind ExportEntity { get; set; }
		public PAJobExportOutputType OutputType { get; set; }

		// The fixed-width column rows (ASP ColumnListRowFixedWidth, …Edit): the export (Filter) and its kind
		// (Type), the column's width and the text a placeholder column writes; no column of this program has a
		// bandwidth, so Bandwidth stays 0.
		public int Size { get { return Width; } }
		public string DefaultValue { get { return DummyText; } }
		public int Filter { get; set; }
		public PAJobExporterType Type { get; set; }
		public int Bandwidth { get; set; }

		public string Name { get { return DisplayName; } }
		public string ColumnName { get { return ColumnKey; } }
		public PAColumnAction Action { get { return ColumnAction; } }
		public PAAggregationType Aggregate { get { return AggregationType; } }

		private int _Width;
		public int Width {  
			get { return _Width; }  
			set { _Width = value; }  
		}

	}

	/// <summary>The text a column's action or total is shown with in the column list's rows.</summary>
	public static class ColumnEnumText {
		public static string Description(this System.Enum value) {
			return BrareTra.RALNOTEC.Localization.EnumDescription.GetDescription(value);
		}
	}
}
