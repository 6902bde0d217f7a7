using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    /// <summary>
    /// Builds the specified Telerik Report object
    /// </summary>
    public abstract class JobCustomReportCrosstabReport
    {
        //Passed in from the caller
        protected JobCustomReport _report;
        /// <summary>
        /// These lists and the settings below stay null until a caller fills them, so code that
        /// reads them must allow for null.
        /// </summary>
        protected List<JobColumn> _subtotalColumns = null;
        protected List<JobColumn> _pageBreakColumns = null;
        protected List<JobColumn> _selectedColumns = null;
        protected GeneralSettings _settings = null;

        //Report page layout information
        protected Templates.Layouts.TelerikLayouts.chl _reportLayout = null;

        //What we're outputting
        protected Telerik.Reporting.Crosstab _reportTable = null;

        //Naming prefixes used by Telerik to identify various report objects
        protected const string GROUP_NAME_PREFIX = "group_";
        /// <summary>
        /// These prefixes and the fixed names below are how report objects are identified. Renaming
        /// one changes the name every matching item is given.
        /// </summary>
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

        //Constants for height and widths of various report design elements
        protected const double GROUP_HEADER_HEIGHT = 0.2;
        /// <summary>
        /// A footer that carries a subtotal gets 0.4 rather than 0.3, which leaves room for the
        /// extra total line. All sizes here share one unit with the widths below.
        /// </summary>
        protected const double GROUP_FOOTER_SUBTOTAL_HEIGHT = 0.4;
        protected const double GROUP_FOOTER_HEIGHT = 0.3;

        protected const double DEFAULT_ROW_HEIGHT = 0.2;

        /// <summary>
        /// This is the width used for a column type that has no minimum and maximum pair below.
        /// </summary>
        protected const double DEFAULT_COLUMN_WIDTH = 1;

        /// <summary>
        /// Minimum and maximum are equal, so a boolean column keeps one fixed width of 1.
        /// </summary>
        protected const double MINIMUM_BOOL_COLUMN_WIDTH = 1;
        protected const double MAXIMUM_BOOL_COLUMN_WIDTH = 1;

        /// <summary>
        /// Each type has a pair that bounds its column width. For example, a cost column may range
        /// from 1 to 1.25. Each minimum must not exceed its maximum.
        /// </summary>
        protected const double MINIMUM_COST_COLUMN_WIDTH = 1;
        protected const double MAXIMUM_COST_COLUMN_WIDTH = 1.25;

        protected const double MINIMUM_DATETIME_COLUMN_WIDTH = 1;
        protected const double MAXIMUM_DATETIME_COLUMN_WIDTH = 1.5;

        protected const double MINIMUM_DECIMAL_COLUMN_WIDTH = 0.75;
        protected const double MAXIMUM_DECIMAL_COLUMN_WIDTH = 1.25;

        protected const double MINIMUM_INTEGER_COLUMN_WIDTH = 0.75;
        protected const double MAXIMUM_INTEGER_COLUMN_WIDTH = 1.25;

        /// <summary>
        /// Strings have the widest range, from 2 to 3.5, so a string column may take up to 3.5
        /// times the space of a boolean one.
        /// </summary>
        protected const double MINIMUM_STRING_COLUMN_WIDTH = 2 ;
        protected const double MAXIMUM_STRING_COLUMN_WIDTH = 3.5 ;

        /// <summary>
        /// The local date minimum of 1.25 is higher than the 1 used for a full date and time,
        /// though both share a maximum of 1.5.
        /// </summary>
        protected const double MINIMUM_LOCALDATE_COLUMN_WIDTH = 1.25;
        protected const double MAXIMUM_LOCALDATE_COLUMN_WIDTH = 1.5;

        protected const double GROUP_HEADER_BLOCK_WIDTH = 2;
        protected const double JOBSUMMARY_SUBTOTAL_LABEL_WIDTH = 1;

        /// <summary>
        /// Each section level can indent its heading by this amount, so deeper levels shift right.
        /// </summary>
        protected const double SECTION_HEADING_INDENT = 0.25;
        protected const double DATAFIELD_COLUMN_SPACING = 0.25;
        /// <summary>
        /// Job summary fields use 0.05 rather than the 0.25 used elsewhere, which packs them into a
        /// fixed number of columns.
        /// </summary>
        protected const double JOBSUMMARY_DATAFIELD_COLUMN_SPACING = 0.05;

        protected const double FONT_SIZE_SECTION_HEADING = 9;

        protected const double FONT_SIZE_DETAILS = 9;

        /// <summary>
        /// Report Detail section building methods
        /// </summary>
        protected abstract void SetupGroupSections();
        /// <summary>
        /// currentSectionLevel gives how deep the group is nested. totalOnColumn is the column that
        /// the group subtotals on.
        /// </summary>
        protected abstract void SetupGroupHeaderSection(Telerik.Reporting.GroupBase parentGroup, JobColumn totalOnColumn, int currentSectionLevel);
        protected abstract void SetupGroupFooterSection(Telerik.Reporting.GroupBase parentGroup, JobColumn totalOnColumn, int currentSectionLevel);
        protected abstract void SetupReportFooterSection();
        protected abstract void AdjustReportPresentation();
        protected abstract void SetupReportDetailSection();

        protected JobCustomReportCrosstabReport(JobCustomReport report, GeneralSettings settings)
        {
            _report = report;
            _settings = settings;
            InitializeReport();
        }

        private void InitializeReport()
        {

        }


        /// <summary>
        /// paperKind sets the page size that the layout is built for.
        /// </summary>
        public Report BuildLayout(System.Drawing.Printing.PaperKind paperKind)
        {
            return null;
        }

        /// <summary>
        /// Prepares the report header for the section groups, showing an indication of the column headings
        /// </summary>
        protected TextBox SetupSectionHeading(string reportGroupHeading, int currentSectionLevel)
        {
            return null;
        }

        /// <summary>
        /// Places the Job summary fields on the layout in a fixed number of columns
        /// </summary>
        protected Panel SetupJobSummaryPanel(ReportItemBase reportItem)
        {
            return null;
        }

        /// <summary>
        /// The returned double is a layout position, so callers can chain placements.
        /// </summary>
        private double SetupSummaryHTMLPanel(Panel detailSummaryPanel, string columnKey, string label, PAColumnType columnType, double positionRow, double positionCol)
        {
            return 0;
        }

        /// <summary>
        /// Creates the relevant size and style Text Box and returns it
        /// </summary>
        protected Telerik.Reporting.TextBox CreateTextBox(PAColumnType columnType, double xPos, double yPos = 0)
        {
            return null;
        }

        /// <summary>
        /// Creates the relevant size and style HTMLTextbox box and returns it
        /// </summary>
        protected Telerik.Reporting.HtmlTextBox CreateHTMLTextBox(PAColumnType columnType, double xPos, double yPos = 0)
        {
            return null;
        }

        private HorizontalAlign SetHorizontalAlignmentByColumnType(PAColumnType columnType)
        {
            return (default(HorizontalAlign));
        }

        private double SetHorizontalSizeByColumnType(PAColumnType columnType)
        {
            return 0;
        }

        /// <summary>
        /// Returns TRUE if the JobSummary must be shown on when this report is displayed
        /// THis need only happen when the report shows a flat data report and has the Job Summary columns showning in it
        /// </summary>
        protected bool ShowJobSummarySection
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Return the nnumber of columns that need to be displayed in the JobSummary section of the report
        /// </summary>
        protected int NumberOfJobSummaryFields
        {
            get
            {
                return 0;
            }
        }



        /// <summary>
        /// Returns TRUE if the columnKey the key of a JobSummary field
        /// </summary>
        protected bool IsJobSummaryColumn(String columnKey)
        {
            return true;
        }

        /// <summary>
        /// The values are set explicitly, so reordering the members does not change the number
        /// behind each one.
        /// </summary>
        protected enum ReportSectionType
        {
            Details = 0,
            GroupSubtotal = 1,
            GrandTotal = 2,
        }
    }
}
