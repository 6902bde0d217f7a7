/*
 * Declares a report layout builder that derives from BaseReportLayoutBuilder and overrides its
 * hooks for group sections, group headers and footers, the detail section, the report footer and
 * the final presentation pass. As written, every override and private helper has an empty body,
 * and GenerateTableHeaderText returns null, so building through this class adds no sections,
 * tables or widths.
 */
namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Models.Enums;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    public class AdhocReportLayoutPDFBuilder : BaseReportLayoutBuilder
    {
        /// <summary>
        /// Only groupService is forwarded to the base constructor.
        /// </summary>
        public AdhocReportLayoutPDFBuilder(IReportDetailService reportDetails, IGroupService groupService) : base(groupService)
        {
        }

        private void InitializeReport()
        {
        }

        protected override void SetupGroupSections()
        {
        }

        /// <summary>
        /// totalOnColumn and currentSectionLevel come in from the base class for each group level.
        /// </summary>
        protected override void SetupGroupHeaderSection(GroupBase parentGroup, JobColumn totalOnColumn, int currentSectionLevel)
        {
        }

        protected override void SetupGroupFooterSection(GroupBase parentGroup, JobColumn totalOnColumn, int currentSectionLevel)
        {
        }

        protected override void SetupReportDetailSection()
        {
        }

        protected override void SetupReportFooterSection()
        {
        }

        protected override void AdjustReportPresentation()
        {
        }

        private void SetupDetailTable()
        {
        }

        private void SetupTableGroup(TableGroup tableGroup, bool isHeader)
        {
        }

        /// <summary>
        /// Returns null for every column and font size, so a caller must handle a null TextBox.
        /// </summary>
        private TextBox GenerateTableHeaderText(JobColumn column, double defaultFontSize)
        {
            return null;
        }

        private void SetupTableCell(int rowIndex, int columnIndex)
        {
        }

        private void SetupTableColumn(int columnIndex)
        {
        }

        /// <summary>
        /// The widths arrive as one string rather than as parsed numbers.
        /// </summary>
        private void SetTableGroupWidths(TableGroup tableGroup, string columnWidthsInactualUnits)
        {
        }

        private void SetTableColumnWidths(Table table, string columnWidthsInactualUnits)
        {
        }
    }
}
