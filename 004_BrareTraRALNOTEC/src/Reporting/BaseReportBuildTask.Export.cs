using System;
using System.Collections.Generic;
using System.IO;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// A build exported as a file (the scheduled build): the file's name and type, the report
    /// rendered into it, the task's result.
    /// </summary>
    public abstract partial class BaseReportBuildTask
    {
        private const string PdfContentType = "application/pdf";
        private const string ZipContentType = "application/zip";

        /// <summary>
        /// The report a build renders: its id and kind.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Services.Reporting.ReportSource ReportDefinition => ReportParameterSet.ReportSource;

        /// <summary>
        /// The parameters the report is built with, kept with the export's result.
        /// </summary>
        public List<ReportParameter> ReportParameters { get; set; } = new List<ReportParameter>();

        /// <summary>
        /// The task class of a scheduled build, by the report's kind.
        /// </summary>
        protected PATaskClass GenerateTaskClass()
        {
            return ReportType == ReportType.Canned ? PATaskClass.ScheduledCannedReport : PATaskClass.ScheduledAdHocReport;
        }

        /// <summary>
        /// Names the file a build is exported as: the task's name with the extension of its format,
        /// and that format's content type. A build renders the PDF or the zip of its HTML pages: the
        /// zip when HTML is asked for or the requested type is the zip's, else the PDF (a type the
        /// renderer does not make, as JSON, gets the PDF).
        /// </summary>
        protected void GenerateReport(bool generateHtml, out string fileName, out string contentType, string requestedContentType)
        {
            var html = generateHtml || requestedContentType == ZipContentType;
            fileName = string.Concat(DisplayName.Split(Path.GetInvalidFileNameChars())) + (html ? ".zip" : ".pdf");
            contentType = html ? ZipContentType : PdfContentType;
        }

        /// <summary>
        /// Renders the report into the working folder in the format of the content type, as the file
        /// named, logging the parameters it is built with; answers the file opened for reading and
        /// its type. A build task renders only its own report; a build that renders nothing (no
        /// rows, no builder) is refused with the builder's message.
        /// </summary>
        protected (Stream stream, string contentType) DownloadReportStream(IPATaskConcierge concierge, Services.Reporting.ReportSource definition, List<ReportParameter> parameters, string fileName, string contentType)
        {
            if (definition.ReportId != ReportId || definition.ReportType != ReportType)
                throw new ArgumentException("A build task renders only its own report.", nameof(definition));
            foreach (var parameter in parameters ?? new List<ReportParameter>())
                concierge.Logger.Event("Report parameter " + parameter.Name + ": " + parameter.Value);

            var html = contentType == ZipContentType;
            var rendered = RenderReport(concierge, html, !html);
            if (rendered == null || !rendered.Success)
                throw new ValidationException(rendered == null ? "No builder for report type " + ReportType : rendered.ToString());

            var path = Path.Combine(concierge.WorkingPath, fileName);
            if (File.Exists(path))
                File.Delete(path);
            File.Move(html ? rendered.HtmlPayloadPath : rendered.PdfPayloadPath, path);
            return (File.OpenRead(path), contentType);
        }

        /// <summary>
        /// The result of a build's task: the export's own (its stored file, parameters and time) when
        /// there is one, else a new one with the build's parameters; a success is logged with where
        /// the file was stored.
        /// </summary>
        protected PATaskResult BuildTaskResult(IPATaskConcierge concierge, bool success, ExportFileResult exportFile = null)
        {
            var result = exportFile ?? new ExportFileResult { CreatedOn = DateTime.UtcNow, Parameters = ReportParameters };
            result.State = success ? PATaskResultState.Success : PATaskResultState.Failed;
            if (success)
                concierge.Logger.Event("Report " + DisplayName + " built" + (result.ExportedFile == null ? "." : ", stored at " + result.ExportedFile));
            return result;
        }
    }
}
