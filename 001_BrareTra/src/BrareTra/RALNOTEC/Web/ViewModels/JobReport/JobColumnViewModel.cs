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
    }
}
