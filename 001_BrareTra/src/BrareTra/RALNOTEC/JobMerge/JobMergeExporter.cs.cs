using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;


namespace BrareTra.RALNOTEC.JobMerge
{
    /// <summary>
    /// Scheduled export that writes one tab-separated text file per run, holding job, user,
    /// printer, copier and cost rule rows under the merge code, plus a JSON summary beside it.
    /// </summary>
    public class JobMergeExporter : FileExportTask
    {
    #region public properties

        //The Merging Program Code
        private string mergeCode;
        public string MergeCode {
            get { return mergeCode; }
            set { mergeCode = value; }
        }

        //Cleared when the export is deleted on the job merge screen; a disabled export does not run
        public bool IsEnabled { get; set; } = true;
        public bool IsDeleted { get; set; }

        //Indicates whether CustomFields and all it's merge codes should be exported or not
        private bool includeCustomFields=true;
        public bool IncludeCustomFields {
            get { return includeCustomFields; }
            set { includeCustomFields = value; }
        }

        /// <summary>
        /// Gets/Sets custom merge codes that will override any system defines merge codes.
        /// </summary>
        private List<CustomFieldMergeCode> overriddenFieldMergeCodes;
        public List<CustomFieldMergeCode> OverriddenFieldMergeCodes
        {
            get { return overriddenFieldMergeCodes; }
            set { overriddenFieldMergeCodes = value; }
        }

        /// <summary>
        /// Full exports everything from DateTime.MinValue; New exports only what changed since
        /// exportSince.
        /// </summary>
        private PAJobMergeExportType exportType;
        /// <summary>
        /// Gets/Sets if this export is a full export (all jobs) or just a new export (jobs since last export).
        /// </summary>
        public PAJobMergeExportType ExportType {
            get { return exportType; }
            set { exportType = value; }
        }

        /// <summary>
        /// In a New export PrepareExport overwrites this with LastExported when one is set, so a
        /// value set here only counts on the first New run.
        /// </summary>
        private DateTime exportSince;
        /// <summary>
        /// Gets/Sets what jobs would need to be exported - if a full export, this value shouldnt be used
        /// </summary>
        public DateTime ExportSince
        {
            get { return exportSince; }
            set { exportSince = value; }
        }

        /// <summary>
        /// Set to the run's start time after a successful export, not its end time. Records changed
        /// while the export runs therefore fall into the next New export as well.
        /// </summary>
        private DateTime lastExported;
        /// <summary>
        /// Gets/Sets when this export was last exported.
        /// </summary>
        public DateTime LastExported {
            get { return lastExported; }
            set { lastExported = value; }
        }

        private IExportDestination destination;
        /// <summary>
        /// Gets/Sets where to export to
        /// </summary>
        public IExportDestination Destination {
            get { return destination; }
            set { destination = value; }
        }

        #endregion

        /// <summary>
        /// returns a list of files that are suitable as export destinations.
        /// </summary>
        /// <returns></returns>
        public static List<PAExportDestinationType> GetValidDestinationTypes()
        {
            // Only folder destinations are offered for this exporter.
            return new List<PAExportDestinationType>
            {
                PAExportDestinationType.NetworkFolder
            };
        }

        public override PATaskClass TaskClass
        {
            get {
                return PATaskClass.JobMergeExport;
            }
        }

        public override bool IsSchedulable
        {
            get { return true; }
        }

        /// <summary>
        /// Checks the settings before scheduling; every problem found adds a message, and Success
        /// is true only when there are none.
        /// </summary>
        public override ValidateResult Validate()
        {
            var result = new ValidateResult();

            // A New export with no previous run has no lower bound to export from.
            if (ExportType == PAJobMergeExportType.SinceLastExport && LastExported == DateTime.MinValue)
            {
                result.AddError("There is no last export date and export type of NEW only.");
            }

            // Folder existence is checked only when the destination resolves to a network folder;
            // other destination kinds pass this step.
            var dest = DeliverTo as FileExportDestinationNetworkFolder;
            
            if (dest != null)
            {
                var directory = new DirectoryInfo(dest.UNCPath);

                if (!directory.Exists) result.AddError("Destination folder " + directory.FullName + " does not exist.");
            }

            return result;
        }

        public override IFileExportDestination DeliverTo
        {
            get
            {
                // The written files go to the destination as they are named (from the merge code).
                return Destination as IFileExportDestination;
            }
        }

        private IJobMergeExportService mergeService;
        private StreamWriter writer;

        private string fileName;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public JobMergeExporter()
            : this(new JobMergeExportService())
        {
        }

        /// <summary>
        /// Constructor that takes other custom service that can be used as a data source for exporting.
        /// </summary>
        /// <param name="mergeService"></param>
        public JobMergeExporter(IJobMergeExportService mergeService)
        {
            // PerformExport calls it for every section; the parameterless constructor hands in
            // the data layer's service.
            this.mergeService = mergeService;
        }

        #region Export

        /// <summary>
        /// A disabled export does not run; else the export runs and its files are delivered to the
        /// destination (FileExportTask).
        /// </summary>
        public async override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            if (!IsEnabled)
                return new PATaskResult { State = PATaskResultState.Failed, Message = "The export is disabled." };
            return await base.ExecuteAsync(concierge).ConfigureAwait(false);
        }

        /// <summary>
        /// Sections are written in a fixed order: jobs, their custom field values, then users and
        /// the printers the jobs were printed on. Each section starts with its table line; the consumer of the file relies on
        /// each row's column order.
        /// </summary>
        public override ExportFileResult PerformExport(IPATaskConcierge concierge)
        {
            // Taken before PrepareExport, so the text file keeps the plain merge code. The .mfo
            // summary and destination paths use the decorated one.
            fileName = MergeCode + ".txt";
            var plainMergeCode = MergeCode;
            var result = new ExportFileResult();

            var exportStartTime = DateTime.Now;
            
            try
            {
                if (DeliverTo == null)
                {
                    result.State = PATaskResultState.Failed;
                    result.Message = "No Export Information.";
                }
                else if (string.IsNullOrEmpty(MergeCode))
                {
                    result.State = PATaskResultState.Failed;
                    result.Message = "Merge Code Was Not Provided.";
                }
                else
                {
                    // Must run before any DeliverTo read below. It fixes exportSince and appends
                    // the type and date to the merge code, e.g. "ABC" becomes "ABC_New_yyyyMMdd".
                    PrepareExport(exportStartTime, result);

                    concierge.Logger.Event("Exporting To: " + concierge.WorkingPath);

                    //get jobs since last export.
                    var timer = new Stopwatch();

                    // Jobs are read in batches of this size, and progress is logged once per batch.
                    const int bufferSize = 1000;
                    var exportFor = exportType != PAJobMergeExportType.All ? exportSince : DateTime.MinValue;

                    var jobCount = mergeService.GetTotalJobExportCount(exportFor);

                    // Summary written beside the data file, carrying the job count so the reader
                    // can check the export is complete.
                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(new
                        {
                            MergeCode = MergeCode,
                            DateExported = DateTime.UtcNow,
                            ExportedJobs = jobCount
                        });

                    File.WriteAllText(Path.Combine(concierge.WorkingPath, MergeCode + ".mfo"), json);

                    
                    writer = File.CreateText(Path.Combine(concierge.WorkingPath, fileName));
                    writer.WriteLine(BaseJobMergeService._importMergeCodeDeclaration + MergeCode);
                    writer.WriteLine(BaseJobMergeService._importVersionDeclaration + "1");

                    // Restarted just before logging, so the elapsed figure in this message is
                    // close to zero. Later messages measure time spent writing rows.
                    timer.Restart();
                    concierge.Logger.Event("Exporting " + jobCount + " jobs SELECT " + timer.ElapsedMilliseconds.ToString("#,0"));

                    var rowCount = 0;
                    var mergeCodes = IncludeCustomFields ? mergeService.GetExportFieldMergeCodes(this) : null;
                    var customValueRows = new List<string>();
                    //export jobs, batch by batch in JobId order.
                    writer.WriteLine(BaseJobMergeService._tableDeclaration + "Job");
                    var jobs = mergeService.GetJobsForExport(exportFor, 0, bufferSize);
                    while (jobs.Count > 0)
                    {
                        foreach (var job in jobs)
                        {
                            WriteJob(job);

                            // Proceed to custom field values in a job.
                            if (IncludeCustomFields)
                            {
                                foreach (var customFieldValue in job.CustomFieldValues)
                                {
                                    // The exporter's overrides are laid over the field's own merge code.
                                    var customFieldMergeCode = mergeCodes.FirstOrDefault(m => m.FieldId == customFieldValue.FieldId);
                                    ApplyOverriddenMergeCode(customFieldValue, customFieldMergeCode);

                                    customValueRows.Add(string.Join("\t", customFieldMergeCode?.MergeCode, customFieldValue.FieldId, customFieldValue.ValueId, customFieldValue.Code, customFieldValue.Description, job.JobId));
                                }
                            }

                            ++rowCount;
                        }

                        concierge.Logger.Event(string.Format("Exported Rows: {0} Elapsed: {1}", rowCount, timer.ElapsedMilliseconds.ToString("#,0")));
                        jobs = mergeService.GetJobsForExport(exportFor, jobs.Last().JobId, bufferSize);
                    }

                    writer.WriteLine(BaseJobMergeService._tableDeclaration + "JobCustomValue");
                    customValueRows.ForEach(writer.WriteLine);

                    var exportUsers = mergeService.GetUsersForExport(exportFor);
                   
                    writer.WriteLine(BaseJobMergeService._tableDeclaration + "User");
                    foreach (var user in exportUsers)
                    {
                        WriteUser(user);
                    }

                    writer.WriteLine(BaseJobMergeService._tableDeclaration + "Printer");
                    foreach (var printer in mergeService.GetPrintersForExport(exportFor))
                    {
                        WritePrinter(printer);
                    }

                    // Must close before the file is registered so buffered rows are flushed to
                    // disk.
                    writer.Close();
                    
                    result.Deliverables = new List<string> { Path.Combine(concierge.WorkingPath, fileName), Path.Combine(concierge.WorkingPath, MergeCode + ".mfo") };
                }

                // Only a successful run moves the watermark, so a failed New export is retried
                // from the same point. The stored exporter keeps it for the next run.
                if (result.State == PATaskResultState.Success)
                {
                    LastExported = exportStartTime;
                    mergeService.UpdateLastExported(TaskId, exportStartTime);
                }

            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as unsuccessful rather than rethrown to the
                // scheduler.
                concierge.Logger.Error(ex);

                result.State = PATaskResultState.Failed;
            }

            // The decorated merge code is this run's alone; the next run decorates the plain one.
            MergeCode = plainMergeCode;
            return result;
        }

        public override void Cleanup()
        {
            // The written files stay in the task's working folder with the task's other files.
        }
        
        #region Private Methods

        /// <summary>
        /// Changes state on this instance: exportSince, and the merge code for this run (PerformExport
        /// puts the plain one back).
        /// </summary>
        private void PrepareExport(DateTime exportStartTime, ExportFileResult exportResult)
        {
            // Without a previous run the existing exportSince is kept; Validate reports that case
            // as an error.
            if (exportType == PAJobMergeExportType.SinceLastExport && LastExported != DateTime.MinValue)
            {
                exportSince = LastExported;
            }

            //append options to file name.
            mergeCode = MergeCode + "_" + exportType + "_" + exportStartTime.ToString("yyyyMMdd");
        }

        private void WriteJob(Job job)
        {

            // One tab-separated row per job. Fields are written by position, so adding or
            // reordering fields changes the layout the reader expects.
            writer.WriteLine(string.Join("\t", job.JobId, job.CompanyId, job.UserId, job.DeviceId, job.TransactionFrom, job.JobType,
                           job.ComputerName, job.ProcessName, job.Comments, job.DocumentName, job.PaperSize,
                           job.PageWidth, job.PageHeight, job.PageUnits, job.OperatingSystem, job.PrintDriverName, job.PrintDriverVersion,
                           job.TrackOption, job.IsColor, job.DatePrinted.ToString("o"), job.DateModified.ToString("o"), job.UserModified,
                           job.Accounted, job.AccountedBy, job.ModeFlags, job.BWPages, job.ColorPages,
                           job.CalculatedValues.LogicalPages, job.CalculatedValues.PhysicalPages, job.CalculatedValues.TotalCost,
                           job.CalculatedValues.BWUnitCost, job.CalculatedValues.ColorUnitCost, job.CalculatedValues.AddedCost
                           ));


            
        }

        /// <summary>
        /// The first override whose field matches replaces only the merge code.
        /// </summary>
        private void ApplyOverriddenMergeCode(JobCustomValue customFieldValue, CustomFieldMergeCode customFieldMergeCode)
        {
            if (customFieldMergeCode != null && overriddenFieldMergeCodes != null && overriddenFieldMergeCodes.Any(m => m.FieldId == customFieldValue.FieldId))
            {
                customFieldMergeCode.MergeCode = overriddenFieldMergeCodes.Where(m => m.FieldId == customFieldValue.FieldId).FirstOrDefault().MergeCode;
            }
        }

        /// <summary>
        /// Null text fields are written as empty strings, and IsActive is written as 1 or 0.
        /// </summary>
        private void WriteUser(User user)
        {
            writer.WriteLine(string.Join("\t", user.UserId,
                           user.NetworkName ?? "", user.UserName ?? "",
                           user.PrimaryEmailAddress ?? "",
                           user.Domain ?? "",
                           user.DisplayName ?? "",
                           user.AccountNo ?? "",
                           user.UniqueKey ?? "",
                           Convert.ToInt32(user.IsActive)
                ));
        }

        private void WritePrinter(Printer p)
        {
            writer.WriteLine(string.Join("\t", p.DeviceId, p.CompanyId, p.Name, p.Port, p.Host, p.MACAddress, p.Location, p.DeviceName,
                                p.ManufacturerModel, p.AssetNumber, p.AccountNo, p.ColorDevice, p.DuplexDevice, p.PrinterType));
        }


        private void WriteTechnician(object technician,bool extra=false)
        {

        }

        
        #endregion

        #endregion

        private bool IsBusy()
        {
            return false;
        }

        private void Reset()
        {
        }
    }
}
