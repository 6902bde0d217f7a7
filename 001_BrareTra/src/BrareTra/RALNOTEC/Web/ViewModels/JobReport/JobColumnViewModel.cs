using System.Collections.Generic;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobReport
{
    public class JobColumnViewModel
    {
        /// <summary>
        /// Holds the choices the column picker offers, separate from the chosen ColumnKey.
        /// </summary>
        public List<SelectListItem> AvailableColumns { get; set; }
        /// <summary>
        /// The row's place in the column editor.
        /// </summary>
        public int Index { get; set; }
        public string ColumnKey { get; set; }
        public int CustomFieldId { get; set; }
        public string DisplayName { get; set; }
        public string HeaderText { get; set; }
        public PASortDirection SortDirection { get; set; }
        public PAColumnType ColumnType { get; set; }
        public bool ShowSubtotal { get; set; }
        /// <summary>
        /// CanTotal tells whether a column supports a total. TotalOn records whether the user
        /// turned a total on for it.
        /// </summary>
        public bool CanTotal { get; set; }
        public bool TotalOn { get; set; }
        /// <summary>
        /// The column's heading (DisplayName) and key (ColumnKey) as the total-on lists name them;
        /// a column of the editor is shown unless hidden.
        /// </summary>
        public string CustomName { get => DisplayName; set => DisplayName = value; }
        public string ReportJobColumn { get => ColumnKey; set => ColumnKey = value; }
        public bool IsVisible { get; set; } = true;
        /// <summary>
        /// In the data view screen's column pickers: the column, its name in the job grid and the name people read.
        /// </summary>
        public JobColumn Column { get; set; }
        public string Name { get; set; }
        public string ReadableName { get; set; }
        /// <summary>
        /// In the report's column editor (JobReportController.ConvertToJobColumViewModel): the column's id, the
        /// custom field it shows, the field the report's rows carry it under, its key (ColumnKey), place, alignments
        /// and width, its type (ColumnType) by name, whether it is totalled (TotalOn), shown (IsVisible) and may be
        /// sorted, its sort (SortDirection) as ASCENDING or DESCENDING, and whether it is a default column.
        /// </summary>
        public string JobColumnId { get; set; }
        public string AssignedCustomField { get; set; }
        public bool IsCustomField { get; set; }
        public string Key { get; set; }
        public string OriginalKey { get => ColumnKey; set => ColumnKey = value; }
        public int DisplayOrder { get; set; }
        public string HeadingAlignment { get; set; }
        public string TextAlignment { get; set; }
        public int DisplayWidth { get; set; }
        public string Type { get => ColumnType.ToString(); set => ColumnType = (PAColumnType)System.Enum.Parse(typeof(PAColumnType), value); }
        public bool Total { get => TotalOn; set => TotalOn = value; }
        public bool DisplayCol { get => IsVisible; set => IsVisible = value; }
        public bool CanSort { get; set; }
        public string SortOrder
        {
            get => SortDirection == PASortDirection.Descending ? "DESCENDING" : SortDirection == PASortDirection.Ascending ? "ASCENDING" : null;
            set => SortDirection = value == "DESCENDING" ? PASortDirection.Descending : value == "ASCENDING" ? PASortDirection.Ascending : PASortDirection.None;
        }
        public bool IsDefaultColumn { get; set; }
    }
}
