using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using System;
using System.Data;
using System.Linq;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    /// <summary>
    /// The custom job report a layout builder lays out, and its rows: the job search's rows for the
    /// report's criteria and columns through the report data service.
    /// </summary>
    public abstract partial class BaseReportLayoutBuilder
    {
        protected IGroupService _groupService;
        private IReportDataService _dataService;

        protected BaseReportLayoutBuilder(IGroupService groupService)
        {
            _groupService = groupService;
        }

        /// <summary>Sets the report to lay out, the settings and the service its rows come from.</summary>
        internal BaseReportLayoutBuilder For(JobCustomReport report, GeneralSettings settings, IReportDataService dataService)
        {
            SetupBaseReportProperties(report, settings);
            _dataService = dataService;
            return this;
        }

        /// <summary>The report's rows (no record limit); a failed search throws with its message.</summary>
        public DataTable GetDataSource()
        {
            var data = _dataService.GetAdHocReportData(_report, 0);
            if (!data.Success)
            {
                throw new InvalidOperationException(data.ErrorMessage);
            }
            return data.Table;
        }

        private double JobSummaryColumnTopPosition => 0;
        private double JobSummaryColumnBottomPosition => DEFAULT_ROW_HEIGHT;
        private double JobSummaryTextBoxTopPosition => DEFAULT_ROW_HEIGHT;
        private double JobSummaryTextBoxBottomPosition => DEFAULT_ROW_HEIGHT;
        /// <summary>A job summary panel holds a row of headings over a row of values.</summary>
        private double JobSummaryOverallWrapperPanelHeight => JobSummaryTextBoxTopPosition + JobSummaryTextBoxBottomPosition;

        /// <summary>The width of the job summary's cells side by side, their spacing included.</summary>
        private double JobSummaryTotalHorizontalSpace()
        {
            return _selectedColumns.Where(m => m.ColumnKey != PAGroupByReportItemType.SubtotalOnly)
                .Sum(m => Math.Max(GetColumnWidth(PAColumnType.String), GetColumnWidth(m.ColumnType)) + DATAFIELD_COLUMN_SPACING + JOBSUMMARY_DATAFIELD_COLUMN_SPACING);
        }

        /// <summary>A job summary value box at the left position, named and bound to the expression given.</summary>
        private TextBox SetupStandardTextBoxItem(double left, string name, string value, PAColumnType columnType)
        {
            var textBox = CreateTextBox(columnType, left, JobSummaryTextBoxTopPosition);
            textBox.Name = name;
            textBox.Value = value;
            textBox.Width = Unit.Inch(GetColumnWidth(columnType));
            textBox.Style.Font.Size = Unit.Point(FONT_SIZE_DETAILS);
            return textBox;
        }

        /// <summary>Sets the layout's paper to the paper kind of that name and its size.</summary>
        private void MapPaperKindToBrareTraPaper(string paperKindName, Report report)
        {
            PaperKind paperKind;
            report.PageSettings.PaperKind = Enum.TryParse(paperKindName, out paperKind) ? paperKind : PaperKind.Letter;
            switch (report.PageSettings.PaperKind)
            {
                case PaperKind.Legal: report.PageSettings.PaperSize = new SizeU(Unit.Inch(8.5), Unit.Inch(14)); break;
                case PaperKind.A3: report.PageSettings.PaperSize = new SizeU(Unit.Mm(297), Unit.Mm(420)); break;
                case PaperKind.A4: report.PageSettings.PaperSize = new SizeU(Unit.Mm(210), Unit.Mm(297)); break;
                default: report.PageSettings.PaperSize = new SizeU(Unit.Inch(8.5), Unit.Inch(11)); break;
            }
        }

        /// <summary>The report's layout on its paper size.</summary>
        public Report GetReport()
        {
            return BuildLayout(_report.PaperType.ToPaperKind());
        }
    }
}
