/*
 * Runs one report build as a schedulable task, taking it from build, through file copy and saving,
 * to an optional export. ExecuteAsync calls the inherited Build with ReportName. It copies the
 * produced file to its destinations, then stamps and saves the build and reports its id to the
 * concierge. Finally it looks up the task's export options and exports the build when they name a
 * destination. Build and copy failures return a Failed result with a message instead of throwing.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Utilities;
using BrareTra.RALNOTEC.DataExport;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ReportBuildTask
        : BaseReportBuildTask
    {
        private string reportName;
        private readonly IReportService reportService;
        private readonly ISettingsRetrieveService settingsService;

        /// <summary>
        /// Default constructor that builds concrete services. The canned report service is created
        /// with GodMode set to true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ReportBuildTask()
            : this(new CannedReportService { GodMode = true }, new JobCustomReportService(new UnitOfWorkFactory(), new RepositoryFactory()), new SettingsRetrieveService(), new ReportService())
        {

        }

        /// <summary>
        /// The canned and job custom report services go to the base class. The settings and report
        /// services are kept in this class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ReportBuildTask(ICannedReportService cannedReportService, IJobCustomReportService jobCustomReportService, ISettingsRetrieveService settingsService, IReportService reportService)
            : base(cannedReportService, jobCustomReportService)
        {
            this.settingsService = settingsService;
            this.reportService = reportService;
        }

        public override bool IsSchedulable
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Used both as the name handed to Build and as the task's DisplayName.
        /// </summary>
        public string ReportName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.reportName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.reportName = value;
            }
        }

        public override PATaskClass TaskClass
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Only a Canned report type maps to CannedReportBuild. Every other ReportType
                // value falls through to AdhocReportBuild.
                return ReportType == ReportType.Canned ? PATaskClass.CannedReportBuild : PATaskClass.AdhocReportBuild;
            }
        }

        protected override string DisplayName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.ReportName;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            var taskResult = new PATaskResult();

            var statementResult = this.Build(concierge, this.ReportName);
            // A missing result and a result without a file are both treated as a failed build, so
            // nothing is copied or saved.
            if (statementResult == null || statementResult.FileInfo == null)
            {
                taskResult.Message = "Report generation failed.";
                taskResult.State = PATaskResultState.Failed;
                return taskResult;
            }

            // ConfigureAwait(false) lets the rest of the method run without the captured
            // synchronization context, for example on a thread-pool thread.
            var fileResult = await this.CopyFileAsync(concierge, statementResult.FileInfo).ConfigureAwait(false);
            if (!fileResult.Success)
            {
                taskResult.Message = "A failure occured while copying report file to destinations. Reason: " + fileResult.ToFailureSummary();
                taskResult.State = PATaskResultState.Failed;
                return taskResult;
            }

            var reportBuild = statementResult.ReportBuild;
            // The completion time is local time, and it is set only once the file copy has
            // succeeded.
            reportBuild.CompletionTimeStamp = DateTime.Now;

            // Persists the build, including the timestamp set above, before its id is passed on
            // through NotifyGeneratedObjectId.
            this.reportService.Save(concierge.Handle);
            concierge.NotifyGeneratedObjectId(reportBuild.ReportBuildId);

            // A scheduled report's build goes on to the delivery of its export options, when it has one.
            var delivery = new Services.Reporting.ReportTaskService(new UnitOfWorkFactory(), new RepositoryFactory()).GetReportExportOptions(TaskId).Destination;
            // The build is already saved at this point. An exception thrown by the export
            // therefore leaves a saved build and escapes ExecuteAsync rather than producing a
            // Failed result.
            if (delivery != null)
                this.reportService.ExportReport(reportBuild.ReportBuildId, delivery, null);
            // Success is reported whether or not an export destination existed.
            taskResult.State = PATaskResultState.Success;
            return taskResult;
        }
    }
}
