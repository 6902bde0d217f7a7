/*
 * Extends ValidateResult with two settable string properties, holding a PDF payload path and an
 * HTML payload path.
 */
using BrareTra.RALNOTEC.Models;
using System.Web;
using System.Web.Security;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    public class JobReportHelper : ValidateResult
    {
        public string PdfPayloadPath { get; set; }
        public string HtmlPayloadPath { get; set; }
    }
}
