/*
 * Holds a report preview for display: the report's type and name, its raw preview bytes and the
 * run id.
 */
using System.Web;

using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Reports;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    public class PdfPreviewViewModel
    {
        #region Properties
        public ReportType ReportType { get; set; }
        public string Name { get; set; }
        public byte[] PreviewData { get; set; }
        public int ReportRunId { get; set; }
        #endregion
    }
}
