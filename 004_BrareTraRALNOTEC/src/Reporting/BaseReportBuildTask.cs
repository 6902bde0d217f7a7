using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;


namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Abstract Base Class to be inherited by the Parent Report Building Tasks
    /// </summary>    
    public abstract partial class BaseReportBuildTask : PATask
    {
        /// <summary>
        /// Both services stay null when the parameterless constructor is used.
        /// </summary>
        protected readonly IJobCustomReportService _jobCustomReportService;
        protected readonly ICannedReportService _cannedReportService;

        #region Properties

        /// <summary>
        /// The Report Id.
        /// </summary>
        public int ReportId { get; set; }

        /// <summary>
        /// Not set by either constructor; callers assign it after construction.
        /// </summary>
        public ReportType ReportType { get; set; }

        public override Services.Reporting.ReportParameterSet ReportParameterSet
        {
            get { return new Services.Reporting.ReportParameterSet { ReportSource = new Services.Reporting.ReportSource { ReportId = ReportId, ReportType = ReportType } }; }
        }

        #endregion

        /// <summary>
        /// ctor()
        /// </summary>
        protected BaseReportBuildTask()
        { }

      
        /// <summary>
        /// ctor()
        /// </summary>
        protected BaseReportBuildTask(ICannedReportService cannedReportService, IJobCustomReportService jobCustomReportService)
        {
            // Stored as given, so a null service is only noticed when a subclass uses it.
            _cannedReportService = cannedReportService;
            _jobCustomReportService = jobCustomReportService;
        }

        /// <summary>
        /// Subclasses choose whether HTML, PDF or both are produced in one call.
        /// </summary>
        protected ReportBuilder.PARenderedReportResult RenderReport(IPATaskConcierge concierge, bool generateHtml, bool generatePdf)
        {
            // An ad hoc report is the user's custom job report, built from the job search's rows.
            ReportBuilder.IReportBuilder builder = null;
            if (ReportType == ReportType.AdHoc)
                builder = new ReportBuilder.AdHocReportBuilder(_jobCustomReportService.GetById(ReportId), new ReportDataService(), new DataLayer.SettingsRetrieveService(), new DataLayer.GroupService(new DataLayer.UnitOfWorkFactory(), new DataLayer.RepositoryFactory()));
            // A canned report is a container of the canned report service, built from its template's stored procedure.
            else if (ReportType == ReportType.Canned)
                builder = new ReportBuilder.CannedReportBuilder(_cannedReportService.GetContainer(ReportId));
            return builder?.Build(concierge.WorkingPath, generateHtml, generatePdf);
        }

        /// <summary>
        /// Renders the report (HTML and PDF) into the task's working folder. The build record names
        /// the copies in the task's data folder and is added to the concierge's handle, unsaved;
        /// null when nothing was rendered.
        /// </summary>
        protected ReportBuildOutput Build(IPATaskConcierge concierge, string reportName)
        {
            var rendered = RenderReport(concierge, true, true);
            if (rendered == null || !rendered.Success)
            {
                concierge.Logger.Error(rendered == null ? "No builder for report type " + ReportType : rendered.ToString());
                return null;
            }
            var build = new ReportBuild
            {
                ReportId = ReportId,
                ReportType = ReportType,
                ReportName = reportName,
                HtmlPayloadPath = Path.Combine(concierge.DataPath, Path.GetFileName(rendered.HtmlPayloadPath)),
                PdfPayloadPath = Path.Combine(concierge.DataPath, Path.GetFileName(rendered.PdfPayloadPath))
            };
            ((DataLayer.BrareTraUnitOfWork)concierge.Handle).DataContext.ReportBuilds.Add(build);
            return new ReportBuildOutput { FileInfo = new FileInfo(rendered.PdfPayloadPath), ReportBuild = build };
        }

        /// <summary>
        /// Copies the rendered file, and the files rendered beside it under the same name (the
        /// HTML zip of a PDF), into the task's data folder, where the build is served from.
        /// </summary>
        protected async Task<FileCopyResult> CopyFileAsync(IPATaskConcierge concierge, FileInfo file)
        {
            var result = new FileCopyResult { CopiedFiles = new List<string>() };
            foreach (var rendered in file.Directory.GetFiles(Path.GetFileNameWithoutExtension(file.Name) + ".*"))
            {
                var copied = await AsyncFileCopier.CopyFileAsync(rendered.FullName, concierge.DataPath).ConfigureAwait(false);
                if (copied.Success) result.CopiedFiles.Add(Path.Combine(concierge.DataPath, rendered.Name));
                result.Merge(copied);
            }
            return result;
        }
    }

    /// <summary>
    /// A rendered report: its file and the build record that names it.
    /// </summary>
    public class ReportBuildOutput
    {
        public FileInfo FileInfo { get; set; }
        public ReportBuild ReportBuild { get; set; }
    }
}
