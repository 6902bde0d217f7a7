using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A composite report is a sequence of included sub-reports. 
    /// A CannedReport is simple; the definition of a composite is the CannedReportContainer with 0 or more included CannedReport objects.
    /// (These included sub reports can themselves be CannedReportContainers.)
    /// </summary>
    public partial class CannedReportContainer:IModelValidate
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public CannedReportContainer()
        {
        }

        /// <summary>
        /// Legacy ordered collection of sub reports
        /// </summary>
        public List<CannedReport> Reports { get; set; }

        /// <summary>
        /// For DataRange type Custom, this is the end date
        /// </summary>
        public DateTime? CustomRangeEnd { get; set; }

        /// <summary>
        /// For DateRange type Custom, this is the begin date
        /// </summary>
        public DateTime? CustomRangeStart { get; set; }

        /// <summary>
        /// Always true
        /// </summary>
        public bool IsComposite { get; set; }

        /// <summary>
        /// For executive summaries, owner Company ID of the data. Nullable because doesn't exist for Admin of higher-level reports
        /// </summary>
        public int? CompanyId { get; set; }

        /// <summary>
        /// Does this canned report have to be reviewed by user before running?
        /// </summary>
        public bool MustReviewBeforeRun { get; set; }

        /// <summary>
        /// Name of this report, user-specified
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Name of the person who prepared this report
        /// </summary>
        public string PreparedBy { get; set; }

        /// <summary>
        /// Name of the person for whom this report is prepared e.g. "Smith Consulting Group"
        /// </summary>
        public string PreparedFor { get; set; }

        /// <summary>
        /// How to interpret the dates according to named pairs of fixed begin/end dates
        /// </summary>
        public PADateRangeType RangeType { get; set; }

        /// <summary>
        /// ID of the container, corresponds to key in "single-ton" table
        /// </summary>
        public int ContainerId { get; set; }

        /// <summary>
        /// ID of the RDL container for the report
        /// </summary>
        public string ReportTemplateResourceName { get; set; }

        /// <summary>
        /// Show the table of contents, so user can jump to certain section of report rather than scroll
        /// </summary>
        public bool ShowTableOfContents { get; set; }

        /// <summary>
        /// Should display a cover page for the report showing report title and summary data
        /// </summary>
        public bool ShowTitlePage { get; set; }

        /// <summary>
        /// User ID logged in when the report was created
        /// </summary>
        public int? CreatorId { get; set; }

        /// <summary>
        /// Name of the person who created the report. Create for easy debug
        /// </summary>
        public string CreatorName { get; set; }

        /// <summary>
        /// When true, report is "private" (e.g. between the creator and tech support). Default value for tech support reports is TRUE.
        /// </summary>
        public bool IsPrivate { get; set; }

        /// <summary>
        /// Determines which paper size will be used when rendering composite report
        /// </summary>
        public ReportPaperSize PaperType { get; set; }

        /// <summary>
        /// Validate object instance-level properties.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // Always reports OK. No property is examined here: not the custom start and end dates,
            // not whether the start comes before the end, and not the Reports list or CompanyId. A
            // container with an empty or null Reports list passes just as a full one does. Callers
            // therefore cannot rely on this result to catch an incomplete composite definition.
            return new ValidateResult();
        }
    }
}
