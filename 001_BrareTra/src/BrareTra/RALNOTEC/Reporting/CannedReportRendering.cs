using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using Telerik.Reporting;

namespace BrareTra.RALNOTEC.DataLayer.DataProxy
{
    /// <summary>
    /// A stored procedure to run for a canned report: its name and the values of its parameters.
    /// </summary>
    public class StoredProcedureRequest
    {
        public string ProcedureName { get; set; }
        public Dictionary<string, object> Parameters { get; set; }
        /// <summary>The values a chart of the report reads beside the procedure's rows.</summary>
        public Dictionary<string, object> ReportChartParameters { get; set; }
    }

    /// <summary>
    /// The data of a canned report: the procedure of its rows and the one of its chart.
    /// </summary>
    public class ReportDataCall
    {
        public StoredProcedureRequest Request { get; set; }
        public StoredProcedureRequest ChartRequest { get; set; }
    }

    /// <summary>The tables a stored procedure returned.</summary>
    public class ReportDataSetResult
    {
        public DataSet Data { get; set; }
    }

    /// <summary>The outcome of a data call: the tables read, or the error of the call.</summary>
    public class ReportDataCallResult : ValidateResult
    {
        public ReportDataSetResult ReportResults { get; set; }
    }
}

namespace BrareTra.RALNOTEC.Reporting.GraphStyler
{
    /// <summary>The colours a report's graphs take their series' colours from, in order.</summary>
    public class ColorPalette
    {
        public ColorPalette(Color[] colors) { Colors = colors; }
        public Color[] Colors { get; }
    }

    /// <summary>
    /// The images rendered for the graphs of the report being built; emptied before each build.
    /// </summary>
    public static class ReportImageBuffer
    {
        private static readonly Dictionary<string, byte[]> images = new Dictionary<string, byte[]>();

        public static void ResetBuffer()
        {
            lock (images) images.Clear();
        }
    }
}

namespace BrareTra.RALNOTEC.Reporting.DataSources
{
    /// <summary>
    /// Fits a user report's definition to the layout it is built on: the report takes the layout's
    /// number as its "LayoutId" parameter, which its data source passes on.
    /// </summary>
    public class ReportCustomizer
    {
        public void Manipulate(Report report, IReportDataService dataService, int layoutId)
        {
            if (report == null) return;
            report.ReportParameters.RemoveAll(p => p.Name == "LayoutId");
            report.ReportParameters.Add(new Telerik.Reporting.ReportParameter("LayoutId", ReportParameterType.Integer, layoutId));
        }
    }
}

namespace BrareTra.RALNOTEC.Reporting.MultiFormatReports
{
    /// <summary>
    /// A canned report read from its report definition (.trdx): setting ReportSource loads the
    /// definition's name and parameters into the report.
    /// </summary>
    public class MultiFormatReport : Report
    {
        private XmlReportSource reportSource;

        public XmlReportSource ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                if (value?.Xml == null) return;
                using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(value.Xml)))
                {
                    var definition = (Report)new Telerik.Reporting.XmlSerialization.ReportXmlSerializer().Deserialize(stream);
                    Name = definition.Name;
                    ReportParameters.AddRange(definition.ReportParameters);
                }
            }
        }
    }

    /// <summary>A canned report on one user's data.</summary>
    public class MultiFormatReportUserReport : MultiFormatReport { }

    /// <summary>A canned report on one group's data.</summary>
    public class MultiFormatReportGroup : MultiFormatReport { }
}

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    /// <summary>The files a report was rendered into and the outcome of the rendering.</summary>
    public class PaExtensionResults
    {
        public ValidateResult Result { get; set; } = new ValidateResult { IsValid = true };
        public string PdfFileName { get; set; }
        public string HtmlFileName { get; set; }
    }

    /// <summary>
    /// Renders a report into a folder as "name.pdf" and "name.html" through the report processor.
    /// </summary>
    public static class FileRender
    {
        public static PaExtensionResults RenderHtmlAndPdfToFolder(IReportDocument report, string folder)
        {
            var results = RenderToFolder(report, folder, "PDF");
            return results.Result.IsValid ? RenderToFolder(report, folder, "HTML5", results) : results;
        }

        public static PaExtensionResults RenderHtmlToFolder(IReportDocument report, string folder)
        {
            return RenderToFolder(report, folder, "HTML5");
        }

        public static PaExtensionResults RenderPdfToFolder(IReportDocument report, string folder)
        {
            return RenderToFolder(report, folder, "PDF");
        }

        private static PaExtensionResults RenderToFolder(IReportDocument report, string folder, string format, PaExtensionResults results = null)
        {
            results = results ?? new PaExtensionResults();
            var rendered = new Telerik.Reporting.Processing.ReportProcessor().RenderReport(format, new InstanceReportSource { ReportDocument = report }, new System.Collections.Hashtable());
            if (rendered.HasErrors)
            {
                results.Result = new ValidateResult { IsValid = false, Message = rendered.Errors[0].Message };
                return results;
            }
            Directory.CreateDirectory(folder);
            var name = string.Join("_", (report.ReportName ?? "Report").Split(Path.GetInvalidFileNameChars()));
            var path = Path.Combine(folder, name + (format == "PDF" ? ".pdf" : ".html"));
            File.WriteAllBytes(path, rendered.DocumentBytes);
            if (format == "PDF") results.PdfFileName = path; else results.HtmlFileName = path;
            return results;
        }
    }

    /// <summary>Where the report files of a layout lie under the web server's folder.</summary>
    public static class ServerReportFolderFinder
    {
        public static string ReportFolder(int layoutId)
        {
            return Path.Combine("Reports", "Layouts", layoutId.ToString()) + Path.DirectorySeparatorChar;
        }
    }
}

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>How a canned report's data is cut: the whole system, one user or one group.</summary>
    public enum SchedulableReportType { Auditing, User, Group }

    /// <summary>The chart a canned report adds to its rows.</summary>
    public enum ReportChartType { None, TableChart, GraphChart }

    public enum ReportPaperOrientation { Portrait, Landscape }

    /// <summary>The keys of a canned report's page settings in its additional parameters.</summary>
    public enum ParameterValue { PaperSize, PaperOrientation }

    public enum ReportMessageType { Info, Warning, Error }

    /// <summary>A message a report build leaves: what happened, how bad and when (UTC).</summary>
    public class ReportMessage
    {
        public string MessageString { get; set; }
        public ReportMessageType MessageType { get; set; }
        public DateTime Timestamp { get; set; }
    }

    /// <summary>A report's setup that is not valid to build.</summary>
    public class ValidationException : Exception
    {
        private readonly string[] _validationMessages;

        public ValidationException(string message, params string[] validationMessages) : base(message) { _validationMessages = validationMessages; }

        /// <summary>
        /// The state a task that stops on it ends in.
        /// </summary>
        public BrareTra.RALNOTEC.Tasks.PATaskResultState State { get; set; } = BrareTra.RALNOTEC.Tasks.PATaskResultState.ValidationFailed;

        /// <summary>
        /// The single messages of the validation that failed, as it gave them.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> GetOriginalValidationMessages() => _validationMessages;
    }

    /// <summary>The folder under which the web server serves its files (the program's folder here).</summary>
    public static class PAFileguard
    {
        public static string WebServerPath => AppDomain.CurrentDomain.BaseDirectory;
    }
}
