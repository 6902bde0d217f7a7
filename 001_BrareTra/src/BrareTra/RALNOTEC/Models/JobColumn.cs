using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.Models
{
    public class JobColumn : IModelValidate
    {
        //Properties
        public string ColumnKey { get; set; }
        public string DisplayName { get; set; }
        public PASortDirection SortDirection { get; set; }
        /// <summary>
        /// Plain int, so zero is its default when unset.
        /// </summary>
        public int CustomFieldId { get; set; }
        public PAColumnType ColumnType { get; set; }

        /// <summary>In a report: the column is listed, its groups are subtotalled, a page breaks at each of its values.</summary>
        public bool IsSelectColumn { get; set; }
        public bool IsGroupSubtotal { get; set; }
        public bool IsPageBreak { get; set; }

        /// <summary>The field a report layout binds the column to: the column itself, under its key.</summary>
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
        public JobColumn ModelField => this;
        [Newtonsoft.Json.JsonIgnore]
        public string UniqueKey => ColumnKey;
        public bool IsTotalable { get; set; }
        public PAAggregationType AggregationType { get; set; }

        // What the job query builders read: the column's key, its table, whether the query groups on it,
        // its place among the sorted columns and the format its value is shown in.
        public string JobColumnId { get => ColumnKey; set => ColumnKey = value; }
        public JobQueryBuilder.Table ColumnTable => JobQueryBuilder.ColumnDefinitions.FindColumn(ColumnKey, false).Table;
        public bool? Group { get; set; }
        public int SortOrder { get; set; }
        public string RFormat { get; set; }

        // What the column service (JobColumnService) lists: the column's number (ID, Id; a report's column names it as
        // ColumnID), its place in the report, whether it is a custom field, its values to pick from, its width and
        // whether it is shown by default or offered in reports, and the restriction operators, default value and unit.
        public ushort? ColumnID { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public ushort? ID { get => ColumnID; set => ColumnID = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ushort? Id { get => ColumnID; set => ColumnID = value; }
        [Newtonsoft.Json.JsonIgnore]
        public string Key { get => ColumnKey; set => ColumnKey = value; }
        public int DisplayOrder { get; set; }
        public bool IsCustom { get; set; }
        public List<JobColumnListItem> List { get; set; }
        public int AverageWidth { get; set; }
        public bool IsDefault { get; set; }
        public bool IsReportField { get; set; }
        public List<string> Operators { get; set; }
        public object DefaultValue { get; set; }
        public string Unit { get; set; }

        // What the job grid's data view (BaseJobController.GetDataView) reads of a column: whether the grid sorts
        // and shows it and hides it while filtered, its place in the view (Order, from 1; the service sets it as it
        // reads the view, whose columns are addressed by place, so it is also the column's id in the view), its
        // place among the sorted columns (RowOrder), whether it is sorted, its key, heading and width.
        public bool IsSortable { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public bool HideOnFilter { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int Order { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int JobDataViewColumnId => Order;
        /// <summary>In a data view's column settings (JobColumnSettings): whether the view uses the column, and where.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsColumnInUse { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int ColumnOrder { get => Order; set => Order = value; }
        [Newtonsoft.Json.JsonIgnore]
        public int RowOrder { get => SortOrder; set => SortOrder = value; }
        [Newtonsoft.Json.JsonIgnore]
        public bool Sort => SortDirection != PASortDirection.None;
        [Newtonsoft.Json.JsonIgnore]
        public string ColumnName { get => ColumnKey; set => ColumnKey = value; }
        [Newtonsoft.Json.JsonIgnore]
        public string HeaderText { get => DisplayName; set => DisplayName = value; }
        [Newtonsoft.Json.JsonIgnore]
        public int ColumnSize { get => AverageWidth; set => AverageWidth = value; }

        // What the data view screen's column pickers (JobDataViewController) read: the name people read, and the
        // column's settings (the column itself) naming it in a view: by its key in the job grid, and by the
        // heading given, else its name, to read.
        [Newtonsoft.Json.JsonIgnore]
        public string ReadableName => DisplayName;
        [Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
        public JobColumn Settings => this;

        // What the report's column editor (JobReportController.ConvertToJobColumViewModel) reads: the field the
        // report's rows carry the column under, its name, the alignment of its heading and cells, its width,
        // whether the report totals on it (set as the report is read; TotalOnColumns holds it) and may sort it.
        [Newtonsoft.Json.JsonIgnore]
        public string KeyReportQueryAlias => UniqueKey;
        [Newtonsoft.Json.JsonIgnore]
        public string Name => DisplayName;
        public string HeadingAlignment { get; set; }
        public string TextAlignment { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int DisplayWidth => AverageWidth;
        [Newtonsoft.Json.JsonIgnore]
        public bool ColumnTotal { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public bool CanSort => IsSortable;

        public string GetJobColumnName(string userFullName, string headerText)
        {
            return ColumnKey;
        }

        public string GetReadableName(string userFullName, string headerText)
        {
            return string.IsNullOrEmpty(headerText) ? DisplayName : headerText;
        }

        public JobColumn()
        {
        }

        public JobColumn(string key, string displayName, PAColumnType columnType, List<string> operators, object defaultValue, string unit)
        {
            ColumnKey = key;
            DisplayName = displayName;
            ColumnType = columnType;
            Operators = operators;
            DefaultValue = defaultValue;
            Unit = unit;
        }

        /// <summary>
        /// Virtual so a derived column can add checks; this base version inspects no property and
        /// always returns a new result.
        /// </summary>
        public virtual ValidateResult Validate()
        {
            return new ValidateResult();
        }
    }
}
