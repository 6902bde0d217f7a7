using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BrareTra.RALNOTEC.Reporting;
using Telerik.Reporting;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// What the canned report builder reads of a container: its template (stored procedure, layout
    /// file), the values of the template's parameters and the page settings.
    /// </summary>
    public partial class CannedReportContainer
    {
        public ReportTemplate Template { get; set; }

        /// <summary>Page settings (ParameterValue keys) and the user or group the report is on.</summary>
        public Dictionary<string, object> AdditionalParameters { get; set; } = new Dictionary<string, object>();

        /// <summary>The values of the template's parameters, passed to its stored procedure.</summary>
        public IEnumerable<KeyValuePair<string, object>> RequiredParameters =>
            Template?.Parameters == null ? Enumerable.Empty<KeyValuePair<string, object>>() : Template.Parameters.SelectMany(p => p.GenerateParameterList());

        public string ReportEmail { get; set; }

        public string ReportName
        {
            get { return Name; }
            set { Name = value; }
        }

        /// <summary>The time the report's graphs are drawn for.</summary>
        public DateTime GraphTime { get; set; } = DateTime.Now;

        /// <summary>
        /// Checks that the container has a template with a stored procedure and a layout file, and
        /// fills the page settings it lacks (its paper type, portrait). The report itself is made
        /// once its data is read, so reportToRun is null here.
        /// </summary>
        public ValidateResult ValidateAndConfigureReport(out IReportDocument reportToRun)
        {
            reportToRun = null;
            if (Template == null)
                return new ValidateResult { IsValid = false, Message = string.Format("The report {0} has no template", Name) };
            if (string.IsNullOrEmpty(Template.StoredProcedureName))
                return new ValidateResult { IsValid = false, Message = string.Format("The template {0} names no stored procedure", Template.Name) };
            if (string.IsNullOrEmpty(Template.Layout))
                return new ValidateResult { IsValid = false, Message = string.Format("The template {0} names no report file", Template.Name) };
            if (!AdditionalParameters.ContainsKey(ParameterValue.PaperSize.ToString()))
                AdditionalParameters[ParameterValue.PaperSize.ToString()] = PaperType;
            if (!AdditionalParameters.ContainsKey(ParameterValue.PaperOrientation.ToString()))
                AdditionalParameters[ParameterValue.PaperOrientation.ToString()] = ReportPaperOrientation.Portrait;
            return new ValidateResult { IsValid = true };
        }

        /// <summary>The report to render: the template's layout file and chart with the rows read.</summary>
        public CannedReport ToRunReport(Dictionary<string, object> parameters, DataTable data)
        {
            return new CannedReport
            {
                Name = Name,
                ContainerId = ContainerId,
                ReportFile = Template?.Layout,
                ReportChartType = Template?.ReportChartType ?? ReportChartType.None,
                ReportData = data
            };
        }
    }

    public partial class CannedReport
    {
        /// <summary>The report definition file (.trdx) the report is rendered from.</summary>
        public string ReportFile { get; set; }

        public ReportChartType ReportChartType { get; set; }

        /// <summary>The rows the report's stored procedure returned.</summary>
        public DataTable ReportData { get; set; }
    }
}

namespace BrareTra.RALNOTEC.Reporting
{
    using BrareTra.RALNOTEC.Models;

    /// <summary>What a canned report's template adds: its stored procedure, layout and kind.</summary>
    public partial class ReportTemplate
    {
        public string StoredProcedureName { get; set; }

        public int LayoutId { get; set; }

        public SchedulableReportType SchedulableReportType { get; set; }

        public ReportChartType ReportChartType { get; set; }

        /// <summary>The template's XML definition (CannedReportService.GetTemplate/GetTemplates).</summary>
        public System.Xml.Linq.XDocument Document { get; set; }

        /// <summary>The canned report service's name of the template's resource.</summary>
        public string TemplateName
        {
            get { return ResourceName; }
            set { ResourceName = value; }
        }

        // The canned report screen's names (SubReportTemplateListItemMapper) of the template's name and definition.
        public string Title { get { return Name; } set { Name = value; } }
        public string ReportName { get { return Name; } set { Name = value; } }
        public System.Xml.Linq.XDocument ReportDocument { get { return Document; } set { Document = value; } }

        /// <summary>The form of ReportDocument; Unspecified when the template is known only by its resource.</summary>
        public ReportTemplateFormat ReportDocumentFormat { get; set; }
    }

    public enum ReportTemplateFormat
    {
        Unspecified = 0
    }
}
