/*
 * Renders a report by choosing a generation path from the runtime type of the concierge it
 * receives. The report id, report type and two report services are state shared with the rest of
 * the partial class. RenderReport tries the canned-report concierge first and then the job custom
 * one. Either one goes to ReportDocumentFactory.GenerateReport with the resolved module and the
 * HTML and PDF flags.
 */
using BrareTra.LDAP;
using BrareTra.NLog;
using BrareTra.DataAccess;
using BrareTra.DataAccess.Entities;
using BrareTra.DataAccess.Filters;
using BrareTra.RALNOTEC.Data.Interface;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.ReportBuilder.Parameter;
using BrareTra.RALNOTEC.Services.Interface;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.Reporting
{
    public abstract partial class ReportBase : PATask
    {
        /// <summary>
        /// Stays Unspecified until the ReportType setter assigns another value.
        /// </summary>
        private ReportType _reportType = ReportType.Unspecified;
        protected readonly IJobCustomReportService _jobCustomReportService;
        protected readonly ICannedReportService _cannedReportService;

        /// <summary>
        /// Leaves both report services null.
        /// </summary>
        protected ReportBase()
        {
        }

        protected ReportBase(ICannedReportService cannedReportService, IJobCustomReportService jobCustomReportService)
        {
            _cannedReportService = cannedReportService;
            _jobCustomReportService = jobCustomReportService;
        }

        public int ReportId { get; set; }
        public ReportType ReportType { get { return _reportType; } set { _reportType = value; } }

        protected ReportBuilder.ReportPdfBytes RenderReport(IPATaskConcierge concierge, bool generateHtml, bool generatePdf)
        {
            NLogManager.Logger.Log(NLog.LogLevel.Info, "Entered ReportBase.RenderReport");

            // The as-cast yields null instead of throwing when the concierge is another type or
            // null.
            var cannedReportConcierge = concierge as ReportTaskConcierge;

            {
                if (cannedReportConcierge != null)
                {
                    return ReportBuilder.ReportDocumentFactory.GenerateReport(ResolveReportModule(), cannedReportConcierge, generateHtml, generatePdf);
                }
                else
                {
                    var jobCustomReportConcierge = concierge as JobCustomReportTaskConcierge;

                    if (jobCustomReportConcierge != null)
                        return ReportBuilder.ReportDocumentFactory.GenerateReport(ResolveReportModule(), jobCustomReportConcierge, generateHtml, generatePdf);
                }
            }

            // Reached for a null concierge or any other type, so callers get no report bytes.
            return null;
        }
    }
}
