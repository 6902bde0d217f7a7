/*
 * Builds Telerik report items for a custom job report. BuildLayout caches the report's subtotal,
 * page-break and selected columns. It then calls the abstract setup steps for groups, details and
 * final presentation, in that order, and returns the layout object a derived class has filled in.
 * Shared helpers create the group heading text box, detail text boxes sized and aligned by column
 * type, and a two-column job summary panel. The summary count and the summary panel both admit a
 * column only when the settings list it as a known summary column, the summary flag is set, and
 * the column has neither a subtotal nor a page break.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.Models.Resources;
using BrareTra.RALNOTEC.Reporting.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    public abstract class BaseReportLayoutBuilder
    {

        #region Variables

        #region Constants

        protected const string GROUP_NAME_PREFIX = "group_";
        protected const string GROUP_HEADER_SECTION_NAME_PREFIX = "groupHeaderSection_";
        protected const string GROUP_HEADING_TEXT_NAME_PREFIX = "groupHeadingText_";
        protected const string GROUP_FOOTER_SECTION_NAME_PREFIX = "groupFooterSection_";
        protected const string GROUP_FOOTER_LABEL_NAME_PREFIX = "groupFootingText_";
        protected const string DETAIL_LABEL_NAME_PREFIX = "detailDataText_";

        protected const string COLUMN_HEADING_PANEL_NAME = "columnHeadingPanel";
        protected const string COLUMN_HTML_HEADING_PANEL_NAME = "htmlColumnHeadingPanel";

        protected const string COLUMN_REPORT_FOOTER_NAME = "reportFooterSection";
        protected const string COLUMN_REPORT_PAGE_HEADER_NAME = "reportPageHeader";

        protected const string REPORT_TITLE_PANEL_NAME = "reportTitle";
        protected const string REPORT_SUBTITLE_PANEL_NAME = "reportSubtitle";

        /// <summary>
        /// Height of the group header sections.
        /// </summary>
        protected const double GROUP_HEADER_HEIGHT = 0.200;

        /// <summary>
        /// Height of the group footer sections that have subtotals.
        /// </summary>
        protected const double GROUP_FOOTER_SUBTOTAL_HEIGHT = 0.400;

        /// <summary>
        /// Height of group footer sections that do not have subtotals.
        /// </summary>
        protected const double GROUP_FOOTER_HEIGHT = 0.300;

        /// <summary>
        /// Default height for labels.
        /// </summary>
        protected const double DEFAULT_ROW_HEIGHT = 0.200;

        /// <summary>
        /// Default width for Column labels.
        /// </summary>
        protected const double DEFAULT_COLUMN_WIDTH = 1.0;

        #region Minimum Width

        /// <summary>
        /// Minimum and maximum widths per column type, in centimetres as passed to Unit by
        /// GetColumnWidth; each type's maximum is at least its minimum.
        /// </summary>
        protected const double MINIMUM_BOOL_COLUMN_WIDTH = 1.0;
        protected const double MINIMUM_COST_COLUMN_WIDTH = 1.0;
        protected const double MINIMUM_DATETIME_COLUMN_WIDTH = 1.0;
        protected const double MINIMUM_DECIMAL_COLUMN_WIDTH = 0.75;
        protected const double MINIMUM_INTEGER_COLUMN_WIDTH = 0.75;
        protected const double MINIMUM_STRING_COLUMN_WIDTH = 2.0;
        protected const double MINIMUM_LOCALDATE_COLUMN_WIDTH = 1.25;

        #endregion

        #region Maximum Width

        protected const double MAXIMUM_BOOL_COLUMN_WIDTH = 1.0;
        protected const double MAXIMUM_COST_COLUMN_WIDTH = 1.25;
        protected const double MAXIMUM_DATETIME_COLUMN_WIDTH = 1.5;
        protected const double MAXIMUM_DECIMAL_COLUMN_WIDTH = 1.25;
        protected const double MAXIMUM_INTEGER_COLUMN_WIDTH = 1.25;
        protected const double MAXIMUM_STRING_COLUMN_WIDTH = 3.5;
        protected const double MAXIMUM_LOCALDATE_COLUMN_WIDTH = 1.5;

        #endregion

        /// <summary>
        /// Width of the group header blocks.
        /// </summary>
        protected const double GROUP_HEADER_BLOCK_WIDTH = 2.0;

        /// <summary>
        /// Width of Subtotal labels in job summary.
        /// </summary>
        protected const double JOBSUMMARY_SUBTOTAL_LABEL_WIDTH = 1.00;

        /// <summary>
        /// Indent of section heading.
        /// </summary>
        protected const double SECTION_HEADING_INDENT = 0.250;

        /// <summary>
        /// Spacing between columns.
        /// </summary>
        protected const double DATAFIELD_COLUMN_SPACING = 0.25;

        /// <summary>
        /// Spacing between columns in jon summary.
        /// </summary>
        protected const double JOBSUMMARY_DATAFIELD_COLUMN_SPACING = 0.05;

        protected const double FONT_SIZE_SECTION_HEADING = 9.0;
        protected const double FONT_SIZE_DETAILS = 9.0;

        #endregion

        /// <summary>
        /// Source of every column list and job summary field; set once by the constructor.
        /// </summary>
        protected JobCustomReport _report;
        /// <summary>
        /// These three lists stay null until BuildLayout fills them, so they are only valid inside
        /// the setup steps it calls.
        /// </summary>
        protected List<JobColumn> _subtotalColumns = null;
        protected List<JobColumn> _pageBreakColumns = null;
        protected List<JobColumn> _selectedColumns = null;
        protected GeneralSettings _settings;

        /// <summary>
        /// BuildLayout returns this field, but this class never assigns it, so a derived class must
        /// set it during the setup steps.
        /// </summary>
        protected BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts.AdhocReportLayout _reportLayout;
        protected Crosstab _reportTable;

        #endregion Variables

        #region Abstract and Virtual Methods

        /// <summary>
        /// Setup the group sections.
        /// </summary>
        protected abstract void SetupGroupSections();

        /// <summary>
        /// Setup the group header.
        /// </summary>
        protected abstract void SetupGroupHeaderSection(GroupBase parentGroup, JobColumn totalOnColumn, int currentSectionLevel);

        /// <summary>
        /// Setup the group footer.
        /// </summary>
        protected abstract void SetupGroupFooterSection(GroupBase parentGroup, JobColumn totalOnColumn, int currentSectionLevel);

        /// <summary>
        /// Setup the report footer section.
        /// </summary>
        protected abstract void SetupReportFooterSection();

        /// <summary>
        /// Do any final adjustments before the report is generated.
        /// </summary>
        protected abstract void AdjustReportPresentation();

        /// <summary>
        /// Setup the detail section.
        /// </summary>
        protected abstract void SetupReportDetailSection();

        #endregion Abstract and Virtual Methods


        #region Enumerations

        protected enum ReportSectionType
        {
            Details = 0,
            GroupSubtotal = 1,
            GrandTotal = 2
        }

        #endregion Enumerations


        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="report">Job Report for which to generate layout.</param>
        /// <param name="settings">General Settings Object</param>
        protected BaseReportLayoutBuilder(JobCustomReport report, GeneralSettings settings)
        {
            // Only stores the references; no layout work happens until BuildLayout is called.
            _report = report;
            _settings = settings;
        }

        #endregion


        /// <summary>
        /// Factory method to build Report Layout objects
        /// </summary>
        /// <param name="paperKind">Desired Paper Size - used to adjust column widths before gernerating the layout.</param>
        public Report BuildLayout(PaperKind paperKind)
        {
            // Group all of the selected columns into a list to save re-enumerating for each section.
            _subtotalColumns = _report.ColumnCollection.Where(m => m.htmlSubtotal).ToList();
            // Each list keeps the ColumnCollection order and filters on one flag, so a column can
            // appear in several lists.
            _pageBreakColumns = _report.ColumnCollection.Where(m => m.PageBreak).ToList();
            // A ReportOrd of zero or less leaves a column out of the selected list.
            _selectedColumns = _report.ColumnCollection.Where(m => m.ReportOrd > 0).ToList();

            // Setup all report sections.
            SetupGroupSections();
            // The order matters: the lists above must exist before the group step, and the
            // presentation step runs last so it can adjust items the earlier steps created.
            SetupReportDetailSection();

            // Adjust final layout.
            AdjustReportPresentation();

            return _reportLayout;
        }

        #region General Method
        protected TextBox SetupSectionHeading(string reportGroupHeading, int currentSectionLevel)
        {
            // Add group header body label.
            TextBox textBox = new TextBox();
            // The section level makes the item name distinct per nesting level, e.g. level 2 gives
            // "groupHeadingLabel[2]".
            textBox.Name = "groupHeadingLabel[" + currentSectionLevel + "]";
            textBox.CanGrow = true;
            textBox.CanShrink = true;
            textBox.Style.Padding.Bottom = new Unit(0d, UnitType.CM);
            textBox.Style.Padding.Left = new Unit(0.15d, UnitType.CM);
            textBox.Style.Padding.Right = new Unit(0.15, UnitType.CM);
            textBox.Style.Padding.Top = new Unit(0d, UnitType.CM);
            textBox.Style.Font.Bold = true;
            // Builds a label followed by a field expression. For example, heading "Area" at level
            // 2 gives "Area: {group_fieldDataKey-2}".
            textBox.Value = reportGroupHeading + ": {" + "group_fieldDataKey-" + currentSectionLevel + "}";
            // A null or empty heading still produces the text box, but hidden, so callers always
            // get an item back.
            textBox.Style.Visible = !String.IsNullOrEmpty(reportGroupHeading);
            return textBox;
        }

        /// <summary>
        /// Lays qualifying columns out in rows of two, the first at x = 0 and the second at x =
        /// 3.25 cm. The passed item is added to the panel first, at whatever location it already
        /// has.
        /// </summary>
        protected Panel SetupJobSummaryPanel(ReportItemBase reportItem)
        {

            Panel panel = new Panel();
            panel.Name = "jobSummaryPanel";
            panel.Items.Add(reportItem);

            double lastYPos = 0d;
            double maxYPos = 0d;
            int fieldCount = 0;

            // Uses the same qualifying test as NumberOfJobSummaryFields, so that count equals the
            // number of fields placed here.
            foreach (JobColumn column in _report.ColumnCollection)
            {
                if (IsJobSummaryColumn(column.qkey)
                    && column.htmlSubtotal == false // Not allowed to have subtotals.
                    && column.PageBreak == false) // Not allowed to have page breaks.
                {
                    // Check number of fields to determine where to add next field.
                    switch (fieldCount % 2)
                    {
                        case 0: // First field of a row
                            // The first field of a row overwrites maxYPos, so each row's height
                            // starts fresh instead of carrying the previous row's bottom.
                            maxYPos = this.SetupJobSummaryField(panel, column.qkey, column.name, column.GetColumnType(), 0d, lastYPos);
                            break;
                        case 1: // Second field of a row
                            maxYPos = Math.Max(this.SetupJobSummaryField(panel, column.qkey, column.name, column.GetColumnType(), 3.25, lastYPos), maxYPos);
                            // Only the second field moves to the next row. With 0.2 cm boxes
                            // starting at y = 0, each call returns 0.25, so the next row starts at
                            // 0.25 + 0.25 = 0.5. With an odd count, the last field sits alone and
                            // lastYPos is not advanced.
                            lastYPos = maxYPos + DATAFIELD_COLUMN_SPACING;
                            break;
                    }
                    fieldCount++;

                }
            }

            return panel;
        }

        // returns lower YPos
        private double SetupJobSummaryField(Panel panel, string columnKey, string columnName, PAColumnType columnType, double xPos, double yPos)
        {
            TextBox textBox = new TextBox();
            // Label names reuse the group footer prefix plus the column key, so the key must be
            // unique among summary columns to keep item names distinct.
            textBox.Name = GROUP_FOOTER_LABEL_NAME_PREFIX + columnKey;
            textBox.CanGrow = true;
            textBox.CanShrink = true;
            textBox.Style.Padding.Bottom = new Unit(0d, UnitType.CM);
            textBox.Style.Padding.Left = new Unit(0d, UnitType.CM);
            textBox.Style.Padding.Right = new Unit(0.25d, UnitType.CM);
            textBox.Style.Padding.Top = new Unit(0d, UnitType.CM);
            textBox.Style.Font.Bold = true;
            // The label is a fixed 2.75 cm wide, so the value box that follows always starts 2.75
            // cm after xPos; in the right column that is 3.25 + 2.75 = 6.0 cm.
            textBox.Size = new SizeU(new Unit(2.75, UnitType.CM), new Unit(DEFAULT_ROW_HEIGHT, UnitType.CM));
            textBox.Location = new PointU(new Unit(xPos, UnitType.CM), new Unit(yPos, UnitType.CM));
            textBox.Value = columnName;
            panel.Items.Add(textBox);

            // The value box's location comes from the label's width, so changing the label width
            // here moves the value box with it.
            HtmlTextBox htmlTextBox = this.CreateHTMLTextBox(columnType, xPos + textBox.Width.Value, yPos);
            htmlTextBox.Name = DETAIL_LABEL_NAME_PREFIX + columnKey;
            htmlTextBox.Style.TextAlign = this.GetColumnAlignment(columnType);
            htmlTextBox.Style.Padding.Right = new Unit(0d, UnitType.CM);
            htmlTextBox.Size = new SizeU(new Unit(this.GetColumnWidth(columnType), UnitType.CM), new Unit(DEFAULT_ROW_HEIGHT, UnitType.CM));

            // The braces make the value a field expression bound to the column key rather than
            // literal text.
            htmlTextBox.Value = "{ " + columnKey + "}";

            panel.Items.Add(htmlTextBox);

            // Returns the lower bottom edge of the label and value boxes, plus 0.05 cm, so a
            // taller, grown box pushes the next row down.
            return Math.Max(textBox.Top.Value + textBox.Height.Value, htmlTextBox.Top.Value + htmlTextBox.Height.Value) + JOBSUMMARY_DATAFIELD_COLUMN_SPACING;
        }

        /// <summary>
        /// Both factory methods give a detail cell with the type's width, a 0.2 cm height, no
        /// padding and a 9 pt font. Each draws a silver border on the left, right and bottom only.
        /// </summary>
        protected TextBox CreateTextBox(PAColumnType columnType, double xPos, double yPos = 0.0d)
        {

            TextBox textBox = new TextBox();
            textBox.Size = new SizeU(new Unit(this.GetColumnWidth(columnType), UnitType.CM), new Unit(DEFAULT_ROW_HEIGHT, UnitType.CM));
            textBox.Location = new PointU(new Unit(xPos, UnitType.CM), new Unit(yPos, UnitType.CM));

            textBox.Style.Padding.Left = new Unit(0d, UnitType.CM);
            textBox.Style.Padding.Right = new Unit(0d, UnitType.CM);
            textBox.Style.Padding.Top = new Unit(0d, UnitType.CM);
            textBox.Style.Padding.Bottom = new Unit(0d, UnitType.CM);
            textBox.Style.Font.Size = new Unit(FONT_SIZE_DETAILS, UnitType.Point);

            textBox.Style.LineColor = Color.Silver;
            textBox.Style.BorderStyle.Bottom = BorderType.Solid;
            textBox.Style.BorderStyle.Left = BorderType.Solid;
            textBox.Style.BorderStyle.Right = BorderType.Solid;

            textBox.Style.TextAlign = this.GetColumnAlignment(columnType);

            return textBox;

        }

        /// <summary>
        /// The HTML variant of CreateTextBox, with identical sizing, font and borders.
        /// </summary>
        protected HtmlTextBox CreateHTMLTextBox(PAColumnType columnType, double xPos, double yPos = 0.0d)
        {
            HtmlTextBox htmlTextBox = new HtmlTextBox();

            htmlTextBox.Size = new SizeU(new Unit(this.GetColumnWidth(columnType), UnitType.CM), new Unit(DEFAULT_ROW_HEIGHT, UnitType.CM));
            htmlTextBox.Location = new PointU(new Unit(xPos, UnitType.CM), new Unit(yPos, UnitType.CM));

            htmlTextBox.Style.Padding.Left = new Unit(0d, UnitType.CM);
            htmlTextBox.Style.Padding.Right = new Unit(0d, UnitType.CM);
            htmlTextBox.Style.Padding.Top = new Unit(0d, UnitType.CM);
            htmlTextBox.Style.Padding.Bottom = new Unit(0d, UnitType.CM);
            htmlTextBox.Style.Font.Size = new Unit(FONT_SIZE_DETAILS, UnitType.Point);

            htmlTextBox.Style.LineColor = Color.Silver;
            htmlTextBox.Style.BorderStyle.Bottom = BorderType.Solid;
            htmlTextBox.Style.BorderStyle.Left = BorderType.Solid;
            htmlTextBox.Style.BorderStyle.Right = BorderType.Solid;

            htmlTextBox.Style.TextAlign = this.GetColumnAlignment(columnType);

            return htmlTextBox;
        }

        /// <summary>
        /// Numbers and costs are right-aligned, strings left-aligned, and booleans, dates and any
        /// unlisted type centred.
        /// </summary>
        private HorizontalAlign GetColumnAlignment(PAColumnType paColumnType)
        {

            HorizontalAlign honzAlign = HorizontalAlign.Center;
            switch (paColumnType)
            {
                case PAColumnType.Boolean:
                    honzAlign = HorizontalAlign.Center;
                    break;
                case PAColumnType.Cost:
                    honzAlign = HorizontalAlign.Right;
                    break;
                case PAColumnType.DateTime:
                    honzAlign = HorizontalAlign.Center;
                    break;
                case PAColumnType.Decimal:
                    honzAlign = HorizontalAlign.Right;
                    break;
                case PAColumnType.Integer:
                    honzAlign = HorizontalAlign.Right;
                    break;
                case PAColumnType.String:
                    honzAlign = HorizontalAlign.Left;
                    break;
                case PAColumnType.LocalDate:
                    honzAlign = HorizontalAlign.Center;
                    break;
                default:
                    break;
            }

            return honzAlign;

        }

        /// <summary>
        /// Clamps DEFAULT_COLUMN_WIDTH × DEFAULT_ROW_HEIGHT (0.2) into the type's [min, max] range.
        /// Every maximum is at least 1.0, so the inner Min gives 0.2, and the outer Max then
        /// returns the type's minimum. For example, String gives Max(2.0, Min(3.5, 0.2)) = 2.0. An
        /// unlisted type gives 1.0.
        /// </summary>
        private double GetColumnWidth(PAColumnType paColumnType)
        {

            double minWidth = 1.0d;
            double maxWidth = 1.0d;

            switch (paColumnType)
            {
                case PAColumnType.Boolean:
                    minWidth = MINIMUM_BOOL_COLUMN_WIDTH;
                    maxWidth = MAXIMUM_BOOL_COLUMN_WIDTH;
                    break;
                case PAColumnType.Cost:
                    minWidth = MINIMUM_COST_COLUMN_WIDTH;
                    maxWidth = MAXIMUM_COST_COLUMN_WIDTH;
                    break;
                case PAColumnType.DateTime:
                    minWidth = MINIMUM_DATETIME_COLUMN_WIDTH;
                    maxWidth = MAXIMUM_DATETIME_COLUMN_WIDTH;
                    break;
                case PAColumnType.Decimal:
                    minWidth = MINIMUM_DECIMAL_COLUMN_WIDTH;
                    maxWidth = MAXIMUM_DECIMAL_COLUMN_WIDTH;
                    break;
                case PAColumnType.Integer:
                    minWidth = MINIMUM_INTEGER_COLUMN_WIDTH;
                    maxWidth = MAXIMUM_INTEGER_COLUMN_WIDTH;
                    break;
                case PAColumnType.String:
                    minWidth = MINIMUM_STRING_COLUMN_WIDTH;
                    maxWidth = MAXIMUM_STRING_COLUMN_WIDTH;
                    break;
                case PAColumnType.LocalDate:
                    minWidth = MINIMUM_LOCALDATE_COLUMN_WIDTH;
                    maxWidth = MAXIMUM_LOCALDATE_COLUMN_WIDTH;
                    break;
                default:
                    break;
            }

            return (double)Math.Max(minWidth, Math.Min(maxWidth, (DEFAULT_COLUMN_WIDTH * DEFAULT_ROW_HEIGHT)));

        }
        #endregion
        #region Job Summary

        protected bool ShowJobSummarySection
        {
            get
            {
                // The single & evaluates both operands, so the field count is computed even when
                // the flag is null.
                return _settings.jobSummaryFlg != null & this.NumberOfJobSummaryFields > 0;
            }
        }

        /// <summary>
        /// Recomputed on every read, calling IsJobSummaryColumn once per report column, and that
        /// method scans every configured summary column.
        /// </summary>
        protected int NumberOfJobSummaryFields
        {
            get
            {
                int numberOfFields = 0;
                foreach (JobColumn column in _report.ColumnCollection)
                {
                    if (IsJobSummaryColumn(column.qkey)
                        && column.htmlSubtotal == false
                        && column.PageBreak == false)
                    {
                        numberOfFields++;
                    }
                }
                return numberOfFields;
            }
        }

        protected bool IsJobSummaryColumn(string columnKey)
        {

            bool isJobSummaryColumn = false;
            // The loop does not stop at the first match; a column counts if any configured entry
            // matches its key. A null jobSummaryFlg makes the result false for every key.
            foreach (PAJobSummaryColumn column in _settings.jobSummaryColumns)
            {

                if (_settings.jobSummaryFlg != null
                    &&
                    column.Key == columnKey
                    && JobSummaryColumns.ColumnNameToEnum(columnKey) != JobSummaryColumns.unknownColumn)
                {
                    isJobSummaryColumn = true;

                }
            }
            return isJobSummaryColumn;
        }

        #endregion
    }
}
