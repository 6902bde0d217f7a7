using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The names the canned report service (CannedReportService) gives a report's members; each
    /// one is the member of the same meaning above (table CannedReport stores those).
    /// </summary>
    public partial class CannedReport
    {
        public CannedReport()
        {
            Parameters = new List<ReportParameter>();
        }

        public int CannedReportId { get { return ReportId; } set { ReportId = value; } }
        public string ReportName { get { return Name; } set { Name = value; } }
        public int Sequence { get { return SortOrder; } set { SortOrder = value; } }
        public string XmlTemplateName { get { return ReportTemplateResourceName; } set { ReportTemplateResourceName = value; } }
        public int CannedReportContainerId { get { return ContainerId; } set { ContainerId = value; } }

        // The canned report screen's names (Web/ViewModels/CannedReport) of the members above: the
        // sub report's display name is its Name.
        [NotMapped] public int Id { get { return ReportId; } set { ReportId = value; } }
        [NotMapped] public string CustomActionDescription { get { return Name; } set { Name = value; } }

        /// <summary>The container (ContainerId) the report belongs to.</summary>
        public CannedReportContainer CannedReportContainer { get; set; }
    }

    /// <summary>The canned report service's names of a container's members.</summary>
    public partial class CannedReportContainer
    {
        public int CannedReportContainerId { get { return ContainerId; } set { ContainerId = value; } }
        public string ContainerName { get { return Name; } set { Name = value; } }
        public List<CannedReport> CannedReports { get { return Reports; } set { Reports = value; } }

        // The canned report screen's names (Web/ViewModels/CannedReport) of the members above.
        [NotMapped] public int Id { get { return ContainerId; } set { ContainerId = value; } }
        [NotMapped] public string Title { get { return Name; } set { Name = value; } }
        [NotMapped] public DateTime? FromDate { get { return CustomRangeStart; } set { CustomRangeStart = value; } }
        [NotMapped] public DateTime? ToDate { get { return CustomRangeEnd; } set { CustomRangeEnd = value; } }
        [NotMapped] public bool TableOfContentsEnabled { get { return ShowTableOfContents; } set { ShowTableOfContents = value; } }
        [NotMapped] public bool TitlePageEnabled { get { return ShowTitlePage; } set { ShowTitlePage = value; } }
        [NotMapped] public int ReportPaperSize { get { return (int)PaperType; } set { PaperType = (ReportPaperSize)value; } }

        /// <summary>Whether the container is in use.</summary>
        public bool IsActive { get; set; }

        /// <summary>Whether the container is shown on the dashboard.</summary>
        public bool ShowInDashboard { get; set; }

        /// <summary>Whether the report's tables end with a total row.</summary>
        public bool AddTotalRow { get; set; }

        /// <summary>Whether the container may be given schedules.</summary>
        public bool IsSchedulable { get; set; }

        /// <summary>The mode of the site the container was made on.</summary>
        public Managers.NetworkAudit.ProjectOperationModes OperationMode { get; set; }
    }

    /// <summary>
    /// A stored parameter of a canned report (its value) or a template's parameter (its default),
    /// kept with the report in its ParametersBlob.
    /// </summary>
    public partial class ReportParameter
    {
        public ReportParameter() { }

        public string Value { get; set; }

        public string DefaultValue { get; set; }

        [XmlIgnore]
        public CannedReport CannedReport { get; set; }
    }

    /// <summary>
    /// The rights, template element and attribute names and messages the canned report service
    /// names.
    /// </summary>
    public static partial class Constants
    {
        /// <summary>The rights the canned report service checks (a report container is a document).</summary>
        public static class RightsConstants
        {
            public const string ReadDocument = "ReadDocument";
            public const string WriteDocument = "WriteDocument";
            public const string ModifyDocument = "ModifyDocument";
        }

        /// <summary>A template's parameter element (its parent holds the name and default).</summary>
        public static class ReportElements
        {
            public const string ParameterNameString = "ParameterName";
        }

        public static class ReportAttributes
        {
            public const string ParameterNameString = "Name";
            public const string DefaultValueString = "DefaultValue";
        }

        public static class Language
        {
            public const string ObjectDoesNotExist = "The object does not exist.";
            public const string ReportContainer = "Report container";
            public const string Report = "Report";
        }
    }
}
