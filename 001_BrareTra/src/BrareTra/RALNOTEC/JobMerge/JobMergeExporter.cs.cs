using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;


namespace BrareTra.RALNOTEC.JobMerge
{
    /// <summary>
    /// Scheduled export that writes one tab-separated text file per run, holding job, user,
    /// printer, copier and cost rule rows under the merge code, plus a JSON summary beside it.
    /// </summary>
    public class JobMergeExporter : PATask, IFileExporter
    {
    #region public properties

        //The Merging Program Code
        private string mergeCode;
        public string MergeCode {
            get { return mergeCode; }
            set { mergeCode = value; }
        }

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
            // Only zip destinations are offered for this exporter.
            return new List<PAExportDestinationType>
            {
                PAExportDestinationType.ZipAE
            };
        }

        public override PATaskClass TaskClass
        {
            get {
                return PATaskClass.Export;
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
            if (ExportType == PAJobMergeExportType.New && LastExported == DateTime.MinValue)
            {
                result.Results.Add("There is no last export date and export type of NEW only.");
            }

            // Folder existence is checked only when the destination resolves to ExportToFolder;
            // other destination kinds pass this step.
            var dest = DeliverTo as ExportToFolder;
            
            if (dest != null)
            {
                var directory = new DirectoryInfo(dest.DestinationFolder);

                if (!directory.Exists) result.Results.Add("Destination folder " + directory.FullName + " does not exist.");
            }

            result.Success = (result.Results.Count == 0);

            return result;
        }

        public IFileExportDestination DeliverTo
        {
            get
            {
                // A new destination is built on every read, named from the current MergeCode.
                // Reads after PrepareExport therefore see the decorated merge code.
                var result = new FileExportDestination(){DestinationName = MergeCode};
                FileHelper.InitPath(result, Destination);
                return result;
            }
        }

        private IJobMergeExportService mergeService;
        private StreamWriter writer;

        private string fileName;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public JobMergeExporter()
        {
        }

        /// <summary>
        /// Constructor that takes other custom service that can be used as a data source for exporting.
        /// </summary>
        /// <param name="mergeService"></param>
        public JobMergeExporter(IJobMergeExportService mergeService)
        {
            // The parameterless constructor leaves this unset, and PerformExport calls it for
            // every section, so exporting needs this constructor.
            this.mergeService = mergeService;
        }

        #region Export

        /// <summary>
        /// Sections are written in a fixed order: jobs, each followed by its session users, job
        /// users, custom users and custom field values, then users, printers, copiers and cost
        /// rules. The consumer of the file relies on that order and on each row's column order.
        /// </summary>
        public ExportFileResult PerformExport(IPATaskConcierge concierge)
        {
            // Taken before PrepareExport, so the text file keeps the plain merge code. The .mfo
            // summary and destination paths use the decorated one.
            fileName = MergeCode + ".txt";
            var result = new ExportFileResult();

            var exportStartTime = DateTime.Now;
            
            try
            {
                if (DeliverTo == null)
                {
                    result.Results.Add("No Export Information.");
                }
                else if (string.IsNullOrEmpty(MergeCode))
                {
                    result.Results.Add("Merge Code Was Not Provided.");
                }
                else
                {
                    // Must run before any DeliverTo read below. It fixes exportSince and appends
                    // the type and date to the merge code, e.g. "ABC" becomes "ABC_New_yyyyMMdd".
                    PrepareExport(exportStartTime, result);

                    concierge.LogMessage(new PATaskMessageLogEntity
                        {
                            TaskId = JobInstance.TaskId,
                            JobId = JobInstance.Id,
                            Source = "PerformJobMergeExport",
                            MessageText = "Exporting To: " + Destination.PADestinationZipPath
                        });

                    //get jobs since last export.
                    var timer = new Stopwatch();

                    // Used only to pace progress logging (one entry per 1000 jobs), not to batch
                    // writes.
                    const int bufferSize = 1000;

                    // Ordered by start time so rows appear chronologically regardless of what
                    // order the service returns.
                    var jobs = mergeService.GetJobs(exportType == PAJobMergeExportType.New ? exportSince : DateTime.MinValue)
                                             .OrderBy(x=>x.DateStarted)
                                             .ToList();

                    // Summary written beside the data file, carrying the job count so the reader
                    // can check the export is complete.
                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(new
                        {
                            MergeCode = MergeCode,
                            DateExported = DateTime.UtcNow,
                            ExportedJobs = jobs.Count
                        });

                    File.WriteAllText(DeliverTo.PADestinationFolder + "\\" + MergeCode + ".mfo", json);

                    
                    writer = File.CreateText(DeliverTo.PADestinationFolder + @"\" + fileName);

                    // Restarted just before logging, so the elapsed figure in this message is
                    // close to zero. Later messages measure time spent writing rows.
                    timer.Restart();
                    concierge.LogMessage(new PATaskMessageLogEntity
                        {
                            TaskId = JobInstance.TaskId,
                            JobId = JobInstance.Id,
                            Source = "PerformJobMergeExport",
                            MessageText = "Exporting " + jobs.Count + " jobs SELECT " + timer.ElapsedMilliseconds.ToString("#,0"),
                         });

                    var rowCount = 0;
                    //export jobs.
                    foreach (var job in jobs)
                    {
                        WriteJob(job);
                        WriteJobSessionUsers(job);
                        WriteJobUsers(job);

                        // Proceed to custom field values in a job.
                        if (IncludeCustomFields)
                        {
                            foreach (var customFieldValue in job.CustomFieldValues)
                            {
                                // The service's merge code object is changed in place by any
                                // override before it is written.
                                CustomFieldMergeCode customFieldMergeCode;
                                ApplyOverriddenMergeCode(customFieldValue, customFieldMergeCode = mergeService.GetCustomFieldMergeCode(customFieldValue));
                                
                                writer.WriteLine(string.Join("\t", customFieldMergeCode.MergeCode, customFieldValue.Value, customFieldMergeCode.DataType, customFieldMergeCode.CustomFieldName, job.Id));
                            }
                        }

                        // Counts jobs, not lines, since each job also writes a variable number of
                        // user and custom field rows.
                        if (++rowCount % bufferSize == 0)
                        {
                            concierge.LogMessage(new PATaskMessageLogEntity
                                {
                                    TaskId = JobInstance.TaskId,
                                    JobId = JobInstance.Id,
                                    MessageText =
                                        string.Format("Exported Rows: {0} Elapsed: {1}", rowCount,
                                                      timer.ElapsedMilliseconds.ToString("#,0"))
                                });
                        }
                    }

                    // Logs the remainder the loop did not report, e.g. 2,500 jobs logs at 1,000
                    // and 2,000 there and 2,500 here. With zero jobs nothing is logged.
                    if (rowCount % bufferSize != 0)
                    {
                        concierge.LogMessage(new PATaskMessageLogEntity
                            {
                                TaskId = JobInstance.TaskId,
                                JobId = JobInstance.Id,
                                MessageText = string.Format("Exported Rows: {0} Elapsed: {1}", rowCount, timer.ElapsedMilliseconds.ToString("#,0"))
                            });
                    }

                    var exportUsers = mergeService.GetExportUsers(exportType == PAJobMergeExportType.New ? exportSince : DateTime.MinValue);
                   

                    foreach (var user in exportUsers)
                    {
                        WriteUser(user);
                    }


                    // Printers and copiers come from separate calls to the same asset query, each
                    // filtered to one type.
                    var exportPrinters = mergeService.GetExportAssets(exportType == PAJobMergeExportType.New ? exportSince : DateTime.MinValue).OfType<Printer>();


                    foreach (var printer in exportPrinters)
                    {
                        WritePrinter(printer);
                    }


                    var exportCopiers = mergeService.GetExportAssets(exportType == PAJobMergeExportType.New ? exportSince : DateTime.MinValue).OfType<Copier>();

                    foreach (var copier in exportCopiers)
                    {
                        WriteCopier(copier);
                    }



                    var exportCostModifiers = mergeService.GetExportCostModifiers(exportType == PAJobMergeExportType.New ? exportSince : DateTime.MinValue);

                    foreach (var costModifier in exportCostModifiers)
                    {
                        WriteCostModifier(costModifier);
                    }

                    // Must close before the file is registered so buffered rows are flushed to
                    // disk.
                    writer.Close();
                    
                    concierge.AddExportFile(fileName, PATaskClass.JobMergeExport);
                }

                result.EndTimeUtc = DateTime.UtcNow;
                result.ExportType = PAExportType.Jobs;
                result.Success = (result.Results.Count == 0);
                result.StartTimeUtc = exportStartTime;
                result.ResultFile = PATaskClass.JobMergeExport.ToString();

                // Only a successful run moves the watermark, so a failed New export is retried
                // from the same point.
                if (result.Success) LastExported = exportStartTime;

            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as unsuccessful rather than rethrown to the
                // scheduler.
                concierge.LogMessage(new PATaskMessageLogEntity
                {
                    TaskId = JobInstance.TaskId,
                    JobId = JobInstance.Id,
                    Message = ex
                });

                result.Success = false;
            }

            return result;
        }

        public void Cleanup()
        {
            // Removes the zip output after the task is done. Errors are swallowed so cleanup never
            // fails the task.
            try
            {
                //clean up output
                File.Delete(DeliverTo.PADestinationZipPath);
            }
            catch (Exception ex)
            {
                //do nothing
            }
        }
        
        #region Private Methods

        /// <summary>
        /// Changes state that persists on this instance: exportSince and the merge code itself.
        /// </summary>
        private void PrepareExport(DateTime exportStartTime, ExportFileResult exportResult)
        {
            // Without a previous run the existing exportSince is kept; Validate reports that case
            // as an error.
            if (exportType == PAJobMergeExportType.New && LastExported != DateTime.MinValue)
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
            writer.WriteLine(string.Join("\t", job.Id, job.ExportFileId, job.FileSizeBytes, job.JobType, job.DateStarted, job.DateCompleted,
                            job.UserWasKnown, job.UserUsername,
                           job.PageCount, job.SidesPrinted, job.SidesCopied, job.Copies, job.CopiedSource, job.MonoBool, job.ColorBool,
                           job.MonoPageCount, job.ColorPageCount, job.ToneC, job.ToneM, job.ToneY, job.ToneK,
                           job.ChargeBw, job.ChargeColor, job.ChargePaperSize, job.PaperSizeCode, job.Cost, job.DateInserted,
                           job.AgentId, job.PortalId, job.JobModeBitflag, job.OriginalUserId,
                           job.TransactionType, job.OriginalDivertedStatus, job.DetectedDivertedReason, job.WasCancelled,
                           job.DateArchived, job.ArchiveId, job.ArchiveAccountId,
                           job.MacAddress,
                           job.Pages24Kb5Coverage, job.Pages24Kb20Coverage,
                           job.FileSizeKb,
                           job.DivertedReason, job.CurrencyUnit, job.CurrencyFormat, job.RateConversion
                           , job.RateConversionSetting,job.ChargeBwEx,job.ChargeColorEx,job.CostEx,job.JobModeFlags,
                           job.CostCodeIds,job.PrinterName,job.PrinterId,job.CopierId,job.CopierName,job.DataSource,
                           job.A4Impressions,job.A3Impressions,job.LtrImpressions,job.LglImpressions,job.Job11X17Impressions
                           ,job.OtherImpressions,job.PhotoImpressions,job.CardImpressions,job.PaperSizeA3X1,job.PaperSizeA3X1Pages,job.PaperSizeA3X2,job.PaperSizeA3X2Pages,
                           job.PaperSizeA3X3,job.PaperSizeA3X3Pages,job.PaperSizeA4X4,job.PaperSizeA4X4Pages,job.PaperSizeA4X2X2,job.PaperSizeA4X2X2Pages,
                           job.PaperSizeA4X1,job.PaperSizeA4X1Pages,job.PaperSizeLGLX2,job.PaperSizeLGLX2Pages,job.PaperSizeLGLX1,job.PaperSizeLGLX1Pages
                           ,job.PaperSizeLTRX4,job.PaperSizeLTRX2X2,job.PaperSizeLTRX2,job.PaperSizeLTRX2Pages,job.PaperSizeLTRX1,job.PaperSizeLTRX1Pages,
                           job.PaperSizeJob11X17X2,job.PaperSizeJob11X17X2Pages,
                           job.PaperSizeJob11X17X1,job.PaperSizeOtherX1,job.PaperSizeOtherX1Pages,
                           job.PaperSizeJob11X17X1Pages,job.PaperSizeOtherX3,job.PaperSizeOtherX3Pages
                           ,job.MacAddress,job.IsExtra,job.ContactId,job.Contact,job.RawPjl,job.IsDeleted,job.DirectoryName,job.DateFileLastUpdated,
                           job.DateExported,job.DateDownloaded,job.MD5,job.DatabaseName,job.IsLocal
                           ));


            
        }

        private void WriteJobSessionUsers(Job job)
        {
            foreach (var sessionUser in job.JobSessionUsers)
            {
                writer.WriteLine(string.Join("\t", sessionUser.Id, sessionUser.Username, sessionUser.Domain, sessionUser.JobId, sessionUser.IsPrimary,sessionUser.DataSource,sessionUser.UserId));
             }
        }

        private void WriteJobUsers(Job job)
        {
            foreach (var jobUser in job.JobUsers)
            {
                writer.WriteLine(string.Join("\t", jobUser.Id, jobUser.DomainName, jobUser.JobId, jobUser.Username, jobUser.IsPrimary,jobUser.DataSource,jobUser.UserId
                              ));
            }

            foreach (var jobCustomUser in job.JobUserCustoms)
            {
                    writer.WriteLine(string.Join("\t", jobCustomUser.Id, jobCustomUser.AzUserId, jobCustomUser.FirstName, jobCustomUser.Department,
                                jobCustomUser.Email, jobCustomUser.JobId, jobCustomUser.IsPrimary));
           }
        }

        /// <summary>
        /// The first override whose CustomFieldId matches replaces only the merge code; data type
        /// and field name stay as the service returned them.
        /// </summary>
        private void ApplyOverriddenMergeCode(CustomFieldValue customFieldValue, CustomFieldMergeCode customFieldMergeCode)
        {
            if (overriddenFieldMergeCodes != null && overriddenFieldMergeCodes.Any(m => m.CustomFieldId == customFieldValue.CustomFieldId))
            {
                customFieldMergeCode.MergeCode = overriddenFieldMergeCodes.Where(m => m.CustomFieldId == customFieldValue.CustomFieldId).FirstOrDefault().MergeCode;
            }
        }

        /// <summary>
        /// Null text fields are written as empty strings, and IsActive is written as 1 or 0.
        /// </summary>
        private void WriteUser(User user)
        {
            // PrimaryAccount is read directly, so every exported user needs one.
            writer.WriteLine(string.Join("\t", user.Id,
                           user.PrimaryAccount.Id, user.Username ?? "",
                           user.Email ?? "",
                           user.Phone ?? "",
                           user.FirstName ?? "",
                           user.LastName ?? "",
                           user.Name ?? "",
                           Convert.ToInt32(user.IsActive)
                ));
        }

        private void WritePrinter(Printer p)
        {
            // Two columns are written as fixed empty strings, keeping the positions expected by
            // the reader.
            writer.WriteLine(string.Join("\t", p.Id, p.DeviceId, p.Note, p.AgentMac, p.AgentDescription,
                                p.PrinterName, p.Status, p.PaperSizes, p.Colors,
                                p.Staplers, p.Duplexers, p.Hole, p.Punch, p.Fold, p.Trays,
                                p.LocationName, p.Departments, p.AgentIp, p.DiskSpace, p.FreeDiskSpace, p.PhysicalMemory,
                                p.MemoryInUse, p.Cpu, p.CpuName, p.IpAddress, "", p.Port,
                                p.Driver, p.LastJob, p.Pages, p.Memory, p.Comment, p.Contact, p.AgentVersion,
                                p.Model, p.Manufacturer, p.MacAddress, p.City, p.Province, p.Country,
                                p.Latitude, p.Longitude, p.AgentUpTime, p.AgentLastChecked, p.DateAdded, p.AgentId,
                                p.SoftwareVersion, p.FirmwareVersion, p.ReachableVia, p.TrackingMethod, p.DateFirstJob,
                                p.FirstJobJobId, p.BwPages, p.ColorPages, p.DuplexPages, p.BwDuplexPages, p.ColorDuplexPages,
                                p.CoveragePercentage, p.A3Pages, p.A4Pages, p.LetterPages, p.LegalPages, p.PhotoPages, p.CardPages,
                                p.OtherPages, p.TotalJobs, p.TotalUniqueUsers, p.FirmwareVersion, "", p.VendorData, p.SystemId,
                                p.IsEnabled, p.IsArchived, p.MfpId, p.StatusMessage, p.AlertStatus, p.AlertMessage,
                                p.ErrorStatus
                    ));
        }

        private void WriteCopier(Copier c)
        {
            // Same column layout as WritePrinter so both device types can be read with one format.
            writer.WriteLine(string.Join("\t", c.Id, c.DeviceId, c.Note, c.AgentMac, c.AgentDescription,
                                c.PrinterName, c.Status, c.PaperSizes, c.Colors,
                                c.Staplers, c.Duplexers, c.Hole, c.Punch, c.Fold, c.Trays,
                                c.LocationName, c.Departments, c.AgentIp, c.DiskSpace, c.FreeDiskSpace, c.PhysicalMemory,
                                c.MemoryInUse, c.Cpu, c.CpuName, c.IpAddress, "", c.Port,
                                c.Driver, c.LastJob, c.Pages, c.Memory, c.Comment, c.Contact, c.AgentVersion,
                                c.Model, c.Manufacturer, c.MacAddress, c.City, c.Province, c.Country,
                                c.Latitude, c.Longitude, c.AgentUpTime, c.AgentLastChecked, c.DateAdded, c.AgentId,
                                c.SoftwareVersion, c.FirmwareVersion, c.ReachableVia, c.TrackingMethod, c.DateFirstJob,
                                c.FirstJobJobId, c.BwPages, c.ColorPages, c.DuplexPages, c.BwDuplexPages, c.ColorDuplexPages,
                                c.CoveragePercentage, c.A3Pages, c.A4Pages, c.LetterPages, c.LegalPages, c.PhotoPages, c.CardPages,
                                c.OtherPages, c.TotalJobs, c.TotalUniqueUsers, c.FirmwareVersion, "", c.VendorData, c.SystemId,
                                c.IsEnabled, c.IsArchived, c.MfpId, c.StatusMessage, c.AlertStatus, c.AlertMessage,
                                c.ErrorStatus
                    ));
        }

        /// <summary>
        /// With extra set, each item in CostModifierItems is written recursively after its parent.
        /// The export loop passes false, so only top-level rules are written there.
        /// </summary>
        private void WriteCostModifier(CostModifier CostModifier,bool extra=false)
        {
            writer.WriteLine(string.Join("\t", CostModifier.Id,CostModifier.SchemaId,CostModifier.EffectiveStart,CostModifier.EffectiveEnd,CostModifier.Description,CostModifier.FilterMemberType.Name,CostModifier.FilterMemberId,CostModifier.FilterTarget,CostModifier.FilterObjectTarget,CostModifier.FilterPriority,CostModifier.FilterIsAppliedVia,CostModifier.FilterIsActive,CostModifier.FilterModifierType,CostModifier.FilterText,CostModifier.FilterIsCaseSensitive,CostModifier.FilterCustomFieldId,CostModifier.ModifierOption,CostModifier.FixedCharge,CostModifier.PriceCharge,CostModifier.PercentageCharge,CostModifier.PriceOption,CostModifier.PercentageOption,CostModifier.ModifierInterval,CostModifier.IsScheduled,CostModifier.ScheduleFrequency,CostModifier.ScheduleTaskClass,CostModifier.LastRunDateTimeUtc,CostModifier.NextRunDateTimeUtc,CostModifier.IsArchived,CostModifier.Archive,CostModifier.ArchiveAccountId));       
            if (extra)
            {
                foreach(var costModifier in CostModifier.CostModifierItems)
                    WriteCostModifier(costModifier, true);
            }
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
