/*
 * Turns a custom job report definition into a Telerik report layout. The constructor sorts the
 * report's columns into subtotal, page-break and selected lists. BuildLayout then creates a fresh
 * layout, sets its paper, finds its crosstab and runs the abstract setup steps that subclasses
 * implement, in a fixed order. The protected helpers give those steps text boxes, section headings
 * and a job summary panel that places the selected columns left to right, with widths taken from
 * each column's type. A separate factory creates analysis layouts from a type name.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.Reporting.Infrastructure;
using BrareTra.RALNOTEC.Reporting.Templates.Helpers;
using BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts;
using BrareTra.RALNOTEC.Service.Reporting.Next;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using BrareTra.RALNOTEC.Reporting.PaperSizes;
using Group = Telerik.Reporting.Group;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    public abstract partial class BaseReportLayoutBuilder
    {
        /// <summary>
        /// The report definition given to the constructor; the column lists below are filtered from
        /// its Columns.
        /// </summary>
        protected JobCustomReport _report;

        /// <summary>
        /// The three lists are filtered once, in the constructor, so later changes to
        /// _report.Columns do not reach them. A column flagged more than one way is in each
        /// matching list.
        /// </summary>
        protected List<JobColumn> _subtotalColumns;
        protected List<JobColumn> _pageBreakColumns;
        protected List<JobColumn> _selectedColumns;
        protected GeneralSettings _settings;

        /// <summary>
        /// A new layout is made on each BuildLayout call, and this field and _reportTable are
        /// replaced by it.
        /// </summary>
        protected AdhocReportLayout _reportLayout;
        /// <summary>
        /// The crosstab named "reportTable" inside _reportLayout, set by BuildLayout before any
        /// abstract step runs.
        /// </summary>
        protected Crosstab _reportTable;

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
        /// Heights, widths, indents and spacings are in inches, as the helpers pass them to
        /// Unit.Inch. The two font sizes are in points, passed to Unit.Point.
        /// </summary>
        protected const double GROUP_HEADER_HEIGHT = 0.2;
        protected const double GROUP_FOOTER_SUBTOTAL_HEIGHT = 0.4;
        protected const double GROUP_FOOTER_HEIGHT = 0.3;
        protected const double DEFAULT_ROW_HEIGHT = 0.2;
        protected const double DEFAULT_COLUMN_WIDTH = 1;
        protected const double MINIMUM_BOOL_COLUMN_WIDTH = 1;
        protected const double MAXIMUM_BOOL_COLUMN_WIDTH = 1;
        protected const double MINIMUM_COST_COLUMN_WIDTH = 1;
        protected const double MAXIMUM_COST_COLUMN_WIDTH = 1.25;
        protected const double MINIMUM_DATETIME_COLUMN_WIDTH = 1;
        protected const double MAXIMUM_DATETIME_COLUMN_WIDTH = 1.5;
        protected const double MINIMUM_DECIMAL_COLUMN_WIDTH = 0.75;
        protected const double MAXIMUM_DECIMAL_COLUMN_WIDTH = 1.25;
        protected const double MINIMUM_INTEGER_COLUMN_WIDTH = 0.75;
        protected const double MAXIMUM_INTEGER_COLUMN_WIDTH = 1.25;
        protected const double MINIMUM_STRING_COLUMN_WIDTH = 2;
        protected const double MAXIMUM_STRING_COLUMN_WIDTH = 3.50;
        protected const double MINIMUM_LOCALDATE_COLUMN_WIDTH = 1.25;
        protected const double MAXIMUM_LOCALDATE_COLUMN_WIDTH = 1.5;
        protected const double GROUP_HEADER_BLOCK_WIDTH = 2;
        protected const double JOBSUMMARY_SUBTOTAL_LABEL_WIDTH = 1;
        protected const double SECTION_HEADING_INDENT = 0.25;
        protected const double DATAFIELD_COLUMN_SPACING = 0.25;
        protected const double JOBSUMMARY_DATAFIELD_COLUMN_SPACING = 0.05;
        protected const double FONT_SIZE_SECTION_HEADING = 9;
        protected const double FONT_SIZE_DETAILS = 9;

        protected enum ReportSectionType { Details = 0, GroupSubtotal = 1, GrandTotal = 2 }

        /// <summary>
        /// The abstract steps are called only from BuildLayout, in the order shown there, and each
        /// works on _reportLayout and _reportTable.
        /// </summary>
        protected abstract void SetupGroupSections();

        protected abstract void SetupGroupHeaderSection(GroupBase parentGroup, JobColumn totalOnColumn, int currentSectionLevel);

        protected abstract void SetupGroupFooterSection(GroupBase parentGroup, JobColumn totalOnColumn, int currentSectionLevel);

        protected abstract void SetupReportFooterSection();

        protected abstract void AdjustReportPresentation();

        protected abstract void SetupReportDetailSection();

        protected BaseReportLayoutBuilder(JobCustomReport report, GeneralSettings settings)
        {
            SetupBaseReportProperties(report, settings);
        }

        /// <summary>
        /// Where throws ArgumentNullException if _report.Columns is null, so the report must carry
        /// a column collection.
        /// </summary>
        private void SetupBaseReportProperties(JobCustomReport report, GeneralSettings settings)
        {
            _settings = settings;

            _report = report;
            _subtotalColumns = _report.Columns.Where(m => m.IsGroupSubtotal).ToList();
            _pageBreakColumns = _report.Columns.Where(m => m.IsPageBreak).ToList();
            _selectedColumns = _report.Columns.Where(m => m.IsSelectColumn).ToList();
        }

        /// <summary>
        /// Each call builds a new layout, so the builder can be used again for another paper kind.
        /// The returned report is the same object kept in _reportLayout.
        /// </summary>
        public Report BuildLayout(PaperKind paperKind)
        {
            _reportLayout = new AdhocReportLayout();
            _reportLayout.InitializeComponent();
            _reportLayout.ReportParametersValuesShowInToolTip = true;

            // The paper is chosen from the enum member's description text and not from its numeric
            // value.
            MapPaperKindToBrareTraPaper(EnumHelper.GetEnumDescription(paperKind), _reportLayout);

            // The explicit cast throws InvalidCastException if the item with that name is not a
            // Crosstab. The abstract steps below read _reportTable, so this lookup must come
            // before them.
            _reportTable = (Crosstab)_reportLayout.FindByName("reportTable");

            // The subclass steps run in a fixed order: presentation, then the detail section, then
            // the group sections, then the report footer.
            AdjustReportPresentation();

            SetupReportDetailSection();

            SetupGroupSections();

            SetupReportFooterSection();

            return _reportLayout;
        }

        /// <summary>
        /// ShowJobSummarySection is defined as always true, so this method returns null, and the
        /// caller gets no heading box.
        /// </summary>
        protected TextBox SetupSectionHeading(string reportGroupHeading, int currentSectionLevel)
        {
            if (ShowJobSummarySection)
                return null;

            var jobSummaryHeadingLabel = new TextBox
            {
                Style = { VerticalAlign = VerticalAlign.Bottom },
                Value = reportGroupHeading,
                Height = Unit.Inch(GROUP_HEADER_HEIGHT),
                Width = Unit.Inch(JOBSUMMARY_SUBTOTAL_LABEL_WIDTH),
                Left = Unit.Inch(0),
                Top = Unit.Inch(0)
            };

            // For levels past the first, the heading is indented by SECTION_HEADING_INDENT for
            // each level above one. For example, level 3 starts at 0.25 × 2 = 0.5 inch and level 1
            // at 0.
            if (currentSectionLevel == 1)
            {
                jobSummaryHeadingLabel.Style.Font.Bold = true;
                jobSummaryHeadingLabel.Style.Font.Underline = false;
                jobSummaryHeadingLabel.Left = Unit.Inch(0);
                jobSummaryHeadingLabel.Style.Font.Size = Unit.Point(FONT_SIZE_SECTION_HEADING);
            }
            else
            {
                jobSummaryHeadingLabel.Style.Font.Bold = true;
                jobSummaryHeadingLabel.Style.Font.Underline = false;
                jobSummaryHeadingLabel.Left = Unit.Inch(SECTION_HEADING_INDENT * (currentSectionLevel - 1));
                jobSummaryHeadingLabel.Style.Font.Size = Unit.Point(FONT_SIZE_SECTION_HEADING);
            }

            return jobSummaryHeadingLabel;
        }

        /// <summary>
        /// Builds one panel with a label and value pair for each selected column except
        /// SubtotalOnly, placed left to right from panelLeft 0. For example, an Integer column
        /// followed by a Cost column: the Integer pair sits at 0 and is 2.25 wide, so panelLeft
        /// becomes 2.30; the Cost pair sits at 2.30 and is 1.25 wide, so the next column starts at
        /// 3.60.
        /// </summary>
        protected Panel SetupJobSummaryPanel(ReportItemBase reportItem)
        {
            var jobSummaryWrapperPanel = new Panel
            {
                Style = { VerticalAlign = VerticalAlign.Middle },
                Height = Unit.Inch(JobSummaryOverallWrapperPanelHeight),
                Width = Unit.Inch(JobSummaryTotalHorizontalSpace()),
                Left = Unit.Inch(0),
                Top = Unit.Inch(0)
            };

            double panelLeft = 0;

            // These are the same columns that NumberOfJobSummaryFields counts.
            foreach (var jobSummaryColumn in _selectedColumns.Where(m => m.ColumnKey != PAGroupByReportItemType.SubtotalOnly))
            {
                double cellWidth;

                // SingleOrDefault throws InvalidOperationException if two report columns share
                // this key. A key with no match is treated as String.
                var columnType = _report.Columns.SingleOrDefault(m => m.ColumnKey == jobSummaryColumn.ColumnKey)?.ColumnType ?? PAColumnType.String;

                // HTML columns get only a value box, with no heading label. The box takes the
                // type's column width, and panelLeft moves past it plus the spacing.
                if (columnType == PAColumnType.HTML)
                {
                    var htmlTextBox = CreateHTMLTextBox(columnType, 0, 0);
                    // In the Group case a null ModelField gives the bare "=Fields." expression. In
                    // any other case it throws NullReferenceException.
                    htmlTextBox.Value = reportItem is Group ? "=Fields." + jobSummaryColumn.ModelField?.UniqueKey : "=Fields." + jobSummaryColumn.ModelField.UniqueKey;

                    // GetColumnWidth returns its default of 1 inch for HTML, so each HTML column
                    // moves panelLeft by 1.05.
                    cellWidth = GetColumnWidth(columnType);
                    htmlTextBox.Left = Unit.Inch(panelLeft);
                    htmlTextBox.Width = Unit.Inch(cellWidth);
                    htmlTextBox.Style.Font.Bold = false;
                    htmlTextBox.Style.Font.Size = Unit.Point(FONT_SIZE_DETAILS);
                    htmlTextBox.Top = Unit.Inch(JobSummaryTextBoxTopPosition);
                    htmlTextBox.Height = Unit.Inch(JobSummaryTextBoxBottomPosition);

                    jobSummaryWrapperPanel.Items.Add(htmlTextBox);

                    panelLeft += cellWidth + JOBSUMMARY_DATAFIELD_COLUMN_SPACING;

                    continue;
                }

                // The two branches differ only in the null-conditional on ModelField: the Group
                // case tolerates a null ModelField and the other case throws.
                if (reportItem is Group)
                {
                    jobSummaryWrapperPanel.Items.AddRange(new TextBox[] {
                            SetupStandardTextBoxItem(panelLeft, JobSummaryTemplateField.LabelName, "=Fields." + jobSummaryColumn.ModelField?.UniqueKey + ".Heading", columnType),
                            SetupStandardTextBoxItem(panelLeft, JobSummaryTemplateField.DetailName, "=Fields."+jobSummaryColumn.ModelField?.UniqueKey, columnType)});
                }
                else
                {
                    jobSummaryWrapperPanel.Items.AddRange(new TextBox[] {
                            SetupStandardTextBoxItem(panelLeft, JobSummaryTemplateField.LabelName, "=Fields." + jobSummaryColumn.ModelField.UniqueKey + ".Heading", columnType),
                            SetupStandardTextBoxItem(panelLeft, JobSummaryTemplateField.DetailName, "=Fields." + jobSummaryColumn.ModelField.UniqueKey, columnType) });
                }

                // Besides returning the width, this call adds one more bordered heading box to the
                // panel at the same panelLeft.
                cellWidth = GetJobSummaryColumnWidth(jobSummaryWrapperPanel, reportItem is Group ? "Fields." + jobSummaryColumn.ModelField?.UniqueKey + ".Heading" : "Fields." + jobSummaryColumn.ModelField.UniqueKey + ".Heading", reportItem is Group ? "Fields." + jobSummaryColumn.ModelField?.UniqueKey : "Fields." + jobSummaryColumn.ModelField.UniqueKey, columnType, panelLeft);

                panelLeft += cellWidth + JOBSUMMARY_DATAFIELD_COLUMN_SPACING;
            }

            return jobSummaryWrapperPanel;
        }

        /// <summary>
        /// Computes the slot width for one summary column and adds a bordered, bold, underlined box
        /// of that width at panelLeft, holding labelName as its value. detailName is accepted but
        /// not read here.
        /// </summary>
        private double GetJobSummaryColumnWidth(Panel jobSummaryWrapperPanel, string labelName, string detailName, PAColumnType columnType, double panelLeft)
        {
            // The label is always sized as a String column, which is 2 inches.
            double labelWidth = GetColumnWidth(PAColumnType.String);
            double detailWidth = GetColumnWidth(columnType);
            double cellWidth;

            switch (columnType)
            {
                // Cost uses only the detail width: 1 + 0.25 = 1.25 inches.
                case PAColumnType.Cost:
                    cellWidth = Unit.Inch(detailWidth).Value + Unit.Inch(DATAFIELD_COLUMN_SPACING).Value;
                    break;
                // Every other type uses the larger of the label and detail widths.
                default:
                    // Label width is 2 and no type width from GetColumnWidth is larger, so this
                    // yields 2 + 0.25 = 2.25 inches for every non-Cost type.
                    cellWidth = Math.Max(Unit.Inch(labelWidth).Value, Unit.Inch(detailWidth).Value) + Unit.Inch(DATAFIELD_COLUMN_SPACING).Value;
                    break;
            }

            TextBox textBox = new TextBox();

            textBox.Style.Color = Color.Black;
            textBox.Style.BorderColor.Bottom = Color.Black;
            textBox.Style.BorderColor.Left = Color.Black;
            textBox.Style.BorderColor.Right = Color.Black;
            textBox.Style.BorderColor.Top = Color.Black;
            textBox.Style.BorderStyle.Bottom = BorderType.Solid;
            textBox.Style.BorderStyle.Left = BorderType.Solid;
            textBox.Style.BorderStyle.Right = BorderType.Solid;
            textBox.Style.BorderStyle.Top = BorderType.Solid;
            textBox.Style.Visible = true;
            textBox.Style.LineStyle = LineStyle.Solid;
            textBox.Width = Unit.Inch(cellWidth);
            textBox.Left = Unit.Inch(panelLeft);
            textBox.Top = Unit.Inch(JobSummaryColumnTopPosition);
            textBox.Value = labelName;
            textBox.Style.Font.Bold = true;
            textBox.Style.Font.Size = Unit.Point(FONT_SIZE_DETAILS);
            textBox.Style.Font.Underline = true;
            textBox.Height = Unit.Inch(JobSummaryColumnBottomPosition);

            jobSummaryWrapperPanel.Items.Add(textBox);

            return cellWidth;
        }

        /// <summary>
        /// Makes a detail text box one default row high at xPos. Its name is built from the
        /// position, for example "detailTextBox_1.5_0", so two boxes created at the same position
        /// get the same name.
        /// </summary>
        protected TextBox CreateTextBox(PAColumnType columnType, double xPos, double yPos = 0)
        {
            var textBox = new TextBox
            {
                Name = "detailTextBox_" + xPos + "_" + yPos,
                Height = Unit.Inch(DEFAULT_ROW_HEIGHT),
                Left = Unit.Inch(xPos),
            };

            // Numeric, String and LocalDate columns are right-aligned. Boolean, DateTime, HTML and
            // every other type are left-aligned.
            var textAlign = columnType == PAColumnType.Cost || columnType == PAColumnType.Decimal || columnType == PAColumnType.Integer ||
                            columnType == PAColumnType.String || columnType == PAColumnType.LocalDate
                            ? HorizontalAlign.Right
                            : HorizontalAlign.Left;

            textBox.Style.TextAlign = textAlign;
            return textBox;
        }

        /// <summary>
        /// Uses the same alignment rule as CreateTextBox and also fixes the font at 9 points, not
        /// bold. It sets no name, width or value; callers such as SetupJobSummaryPanel set those.
        /// </summary>
        protected HtmlTextBox CreateHTMLTextBox(PAColumnType columnType, double xPos, double yPos = 0)
        {
            var htmlTextBox = new HtmlTextBox
            {
                Height = Unit.Inch(DEFAULT_ROW_HEIGHT),
                Left = Unit.Inch(xPos),
            };

            var textAlign = columnType == PAColumnType.Cost || columnType == PAColumnType.Decimal || columnType == PAColumnType.Integer ||
                           columnType == PAColumnType.String || columnType == PAColumnType.LocalDate
                           ? HorizontalAlign.Right
                           : HorizontalAlign.Left;

            htmlTextBox.Style.TextAlign = textAlign;
            htmlTextBox.Style.Font.Size = Unit.Point(FONT_SIZE_DETAILS);
            htmlTextBox.Style.Font.Bold = false;

            return htmlTextBox;
        }

        /// <summary>
        /// Boolean is centred, Cost, Decimal and Integer are right-aligned, and String, LocalDate
        /// and DateTime are left-aligned. Each of the other listed types breaks out to the final
        /// return, so they and any unlisted type are left-aligned.
        /// </summary>
        private HorizontalAlign GetColumnTextAlign(PAColumnType type)
        {
            switch (type)
            {
                case PAColumnType.Boolean:
                    return HorizontalAlign.Center;
                case PAColumnType.Cost:
                    return HorizontalAlign.Right;
                case PAColumnType.Decimal:
                    return HorizontalAlign.Right;
                case PAColumnType.Integer:
                    return HorizontalAlign.Right;
                case PAColumnType.String:
                    return HorizontalAlign.Left;
                case PAColumnType.LocalDate:
                    return HorizontalAlign.Left;
                case PAColumnType.DateTime:
                    return HorizontalAlign.Left;
                case PAColumnType.HTML:
                    break;
                case PAColumnType.Password:
                    break;
                case PAColumnType.IntegerRange:
                    break;
                case PAColumnType.ConfigOptionSelectionType:
                    break;
                case PAColumnType.Guid:
                    break;
                case PAColumnType.PhoneNumber:
                    break;
                case PAColumnType.Duration:
                    break;
                case PAColumnType.EpochTimestampMilliseconds:
                    break;
                case PAColumnType.Image:
                    break;
                case PAColumnType.Pin:
                    break;
                case PAColumnType.Color:
                    break;
                case PAColumnType.RegexPattern:
                    break;
                case PAColumnType.SortableQueryTable:
                    break;
                case PAColumnType.EpochTimestampMicroseconds:
                    break;
                case PAColumnType.TimeSpan:
                    break;
                default:
                    return HorizontalAlign.Left;
            }

            return HorizontalAlign.Left;
        }

        /// <summary>
        /// Fixed widths in inches by type: Decimal and Integer 0.75, String 2, and 1 for Boolean,
        /// Cost, LocalDate, DateTime and any other type.
        /// </summary>
        private double GetColumnWidth(PAColumnType type)
        {
            switch (type)
            {
                case PAColumnType.Boolean:
                    return 1;
                case PAColumnType.Cost:
                    return 1;
                case PAColumnType.Decimal:
                    return 0.75;
                case PAColumnType.Integer:
                    return 0.75;
                case PAColumnType.String:
                    return 2;
                case PAColumnType.LocalDate:
                    return 1;
                case PAColumnType.DateTime:
                    return 1;
                default:
                    return 1;
            }
        }

        protected bool ShowJobSummarySection => true;

        /// <summary>
        /// Counts the columns that SetupJobSummaryPanel lays out: every selected column except
        /// SubtotalOnly.
        /// </summary>
        protected int NumberOfJobSummaryFields => _selectedColumns.Where(m => m.ColumnKey != PAGroupByReportItemType.SubtotalOnly).Count();

        /// <summary>
        /// True for every key as soon as any selected column is SubtotalOnly. Otherwise it is true
        /// only when a selected column has exactly this key; for example, with selected keys A and
        /// B, "C" gives false.
        /// </summary>
        protected bool IsJobSummaryColumn(string columnKey)
        {
            return _selectedColumns.Exists(m => m.ColumnKey == PAGroupByReportItemType.SubtotalOnly || m.ColumnKey == columnKey);
        }
    }

    public abstract class ReportLayoutFactory
    {
        /// <summary>
        /// Type.GetType needs an assembly-qualified name unless the type is in the calling assembly
        /// or mscorlib. An unknown name gives null, and Activator.CreateInstance then throws
        /// ArgumentNullException. The type needs a public parameterless constructor, and the cast
        /// throws InvalidCastException if it is not an AnalysisReportLayoutBase.
        /// </summary>
        public static AnalysisReportLayoutBase CreateReportLayout(string reportLayoutName)
        {
            var reportLayout = (AnalysisReportLayoutBase)Activator.CreateInstance(Type.GetType(reportLayoutName));

            return reportLayout;
        }
    }
}
