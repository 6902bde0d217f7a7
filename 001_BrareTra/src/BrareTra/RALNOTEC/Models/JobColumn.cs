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
        [Newtonsoft.Json.JsonIgnore]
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
