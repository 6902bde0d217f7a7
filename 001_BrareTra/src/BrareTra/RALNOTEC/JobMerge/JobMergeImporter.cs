/*
 * Imports job merge files as a schedulable file import task. PerformImport passes the collected
 * files to CreateUpdateMergeServiceFromFiles, which resets the merge service's cache once for the
 * run. For each file it reads the header comment lines, optionally runs the reference-data pass
 * and then runs the tracking-data pass, each on a new reader over the same file. Rows are turned
 * into users, jobs and custom values by column position, and DuplicateOption decides what happens
 * to jobs already stored. Any exception ends the run with a Failed result carrying the message and
 * the stack trace.
 */
using BrareTra.Common.Database;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace BrareTra.RALNOTEC.JobMerge
{
    public partial class JobMergeImporter : RALNOTEC.ImportExport.FileImportTask
    {
        #region Fields
        /// <summary>
        /// Defaults: duplicate jobs are ignored, custom fields are included and field values are
        /// overwritten.
        /// </summary>
        private PAJobMergeImportDuplicateOption _duplicateOption = PAJobMergeImportDuplicateOption.Ignore;
        private bool _includeCustomFields = true;

        private bool _overwriteFieldValues = true;

        private List<CustomFieldMergeCode> _overriddenFieldMergeCodes = new List<CustomFieldMergeCode>();
        private IImportSource _source = null;
        private Company _importAs = null;
        /// <summary>
        /// Set from the file header's company id line.
        /// </summary>
        private int _importAsCompanyId = 0;
        /// <summary>
        /// Either passed to the constructor or created at the start of an import; Cleanup disposes
        /// it.
        /// </summary>
        private IJobMergeImportService _mergeService;

        /// <summary>
        /// The reader of the current pass. It is replaced for each pass over a file and disposed in
        /// Cleanup.
        /// </summary>
        private StreamReader _sr = null;
        private HashSet<string> _tableNamesInScript = null;
        #endregion Fields

        public JobMergeImporter()
        {
        }

        public JobMergeImporter(IJobMergeImportService mergeService)
        {
            _mergeService = mergeService;
        }

        #region Properties
        /// <summary>
        /// 0 means no import company. Jobs then keep the company from the file, but users get
        /// CompanyId 0.
        /// </summary>
        public int ImportAsCompany { get; set; } = 0;
        // Cleared when the import is deleted on the job merge screen; a disabled import does not run
        public bool IsEnabled { get; set; } = true;
        public bool IsDeleted { get; set; }
        public PAJobMergeImportDuplicateOption DuplicateOption { get { return _duplicateOption; } set { _duplicateOption = value; } }
        public bool IncludeCustomFields { get { return _includeCustomFields; } set { _includeCustomFields = value; } }
        public bool OverwriteFieldValues { get { return _overwriteFieldValues; } set { _overwriteFieldValues = value; } }
        public List<CustomFieldMergeCode> OverriddenFieldMergeCodes { get { return _overriddenFieldMergeCodes; } set { _overriddenFieldMergeCodes = value; } }
        public IImportSource Source { get { return _source; } set { _source = value; } }
        #endregion Properties

        #region Static
        public static List<PAImportSourceType> GetValidSourceTypes()
        {
            // Every source type except CustomService.
            var sources = Enum.GetValues(typeof(PAImportSourceType)).Cast<PAImportSourceType>().Where(o => o != PAImportSourceType.CustomService).ToList();

            return sources;
        }
        #endregion Static

        #region PATask Requirements
        public override PATaskClass TaskClass { get { return PATaskClass.JobMergeImport; } }
        public override bool IsSchedulable { get { return true; } }

        /// <summary>
        /// No checks are made; an empty ValidateResult is returned.
        /// </summary>
        public override ValidateResult Validate()
        {
            var result = new ValidateResult();
            return result;
        }
        #endregion PATask Requirements

        #region Abstract Implementations
        public override IFileImportSource ImportFrom
        {
            // Null when Source is not a file import source.
            get { return this.Source as IFileImportSource; }
        }
        /// <summary>
        /// The end marker is logged in finally, so it is written on success and on failure alike.
        /// </summary>
        public override ImportFileResult PerformImport(IPATaskConcierge concierge, List<string> collectedFiles)
        {
            this.ImportFileInformation("---- start ----", true);

            try
            {
                ImportFileResult result;
                // The merge service stores each record as it is imported.
                result = CreateUpdateMergeServiceFromFiles(collectedFiles, this.OverriddenFieldMergeCodes, this.ImportAsCompany);

                return result;
            }
            catch (Exception ex)
            {
                // Earlier error text is kept, and the new message and stack trace go on a line
                // after it. The whole accumulated text becomes the Failed result's message.
                if (!String.IsNullOrEmpty(this.ErrorMessage))
                {
                    this.ErrorMessage += Environment.NewLine;
                }

                this.ErrorMessage += ex.Message + Environment.NewLine + ex.StackTrace;

                return new ImportFileResult { State = PATaskResultState.Failed, Message = this.ErrorMessage };
            }
            finally
            {
                this.ImportFileInformation("---- end ----");
            }
        }
        public override void Cleanup()
        {
            // Disposes the merge service and the last pass's reader and drops the table-name set.
            SafeDisposal.TryDisposeThis(ref _mergeService);
            SafeDisposal.TryDisposeThis(ref _sr);
            _tableNamesInScript = null;
        }
        #endregion Abstract Implementations

        #region Create File Sourced Merge Service And Save Data
        /// <summary>
        /// Imports the merge files in order and stops at the first file whose reference or tracking
        /// pass fails, returning that pass's result; later files are not imported. Both passes
        /// receive the importAsCompanyId argument, so the company id in a file header does not
        /// change what they are given.
        /// </summary>
        private ImportFileResult CreateUpdateMergeServiceFromFiles(List<string> collectFiles,
                                                                   List<CustomFieldMergeCode> overrideFieldMergeCodes,
                                                                   int importAsCompanyId)
        {
            ImportFileResult result;

            // Set up the service instance            
            this.ImportFileInformation("CreateUpdateMergeServiceFromFiles: Creating Merge service", true);
            // Uses the injected service when one was given, otherwise creates a
            // JobMergeImportService.
            _mergeService = _mergeService ?? new JobMergeImportService();
            // The service's id maps start empty for this run.
            _mergeService.ResetCache();

            // Get the import files 
            if (!GetMergeFiles(collectFiles, out List<string> mergeFilePaths))
            {
                // Ends the run before any file is opened.
                result = new ImportFileResult { State = PATaskResultState.Failed, Message = "No merge files found." };
                return result;
            }

            // Start looping the files
            foreach (var mergeFilePath in mergeFilePaths)
            {
                this.ImportFileInformation("CreateUpdateMergeServiceFromFiles: Importing file: " + mergeFilePath, true);

                // This first reader serves only the header and is disposed when the block ends;
                // the readers of the two passes replace _sr inside the block.
                using (_sr = new StreamReader(mergeFilePath))
                {
                    // Read the first line. the line will signify what import version the file was generated as
                    // Decide if we are importing the static data first. It must be done first otherwise everything else will break, because IDs for the records
                    // don't start from 1.

                    // Read the comments and supporting scripts
                    var versionInformationComplete = false;
                    var importData = true;

                    // Header lines are read until one is not a comment or the version line has
                    // been handled, so declarations placed after the version line are not read
                    // here. An empty file makes ReadLine return null and TrimStart throw, which
                    // PerformImport turns into a Failed result.
                    while (!versionInformationComplete)
                    {
                        var line = _sr.ReadLine();

                        //Return the moment we encounter anything out of the comment info.
                        if (!line.TrimStart().StartsWith(BaseJobMergeService._overallCommentDeclaration))
                        {
                            break;
                        }

                        if (line.TrimStart().StartsWith(BaseJobMergeService._importVersionDeclaration))
                        {
                            var versionInformation = line.TrimStart().Replace(BaseJobMergeService._importVersionDeclaration, String.Empty).Split(',');

                            // Only the first comma-separated field is the version; version 1 is
                            // the only one written.
                            ImportFileInformation("Import version " + versionInformation[0]);
                            versionInformationComplete = true;
                        }

                        // Get/set the import company
                        if (line.TrimStart().StartsWith(BaseJobMergeService._importCompanyIdDeclaration))
                        {
                            var companyId = line.TrimStart().Replace(BaseJobMergeService._importCompanyIdDeclaration, String.Empty);
                            // Int32.Parse throws on a non-numeric value, which ends the run
                            // through PerformImport's catch.
                            _importAsCompanyId = Int32.Parse(companyId);
                        }

                        if (line.TrimStart().StartsWith(BaseJobMergeService._importMergeCodeDeclaration))
                        {
                            var mergeCode = line.TrimStart().Replace(BaseJobMergeService._importMergeCodeDeclaration, String.Empty);
                            ImportFileInformation("Merge code " + mergeCode);
                        }

                        if (line.TrimStart().StartsWith(BaseJobMergeService._importSkipStaticDataDeclaration))
                        {
                            var writeStaticData = line.TrimStart().Replace(BaseJobMergeService._importSkipStaticDataDeclaration, String.Empty);
                            // True, or no such line at all, imports the reference data. False
                            // skips it, and so does any value TryParse cannot read, because a
                            // failed TryParse sets importData to false.
                            Boolean.TryParse(writeStaticData, out importData);
                        }
                    }

                    // Skip the static data... 
                    if (importData == true)
                    {
                        // A new reader starts the reference pass at the first line, header
                        // included.
                        _sr = new StreamReader(mergeFilePath);

                        result = ImportReferenceData(importAsCompanyId);
                        if (result.State != PATaskResultState.Success)
                        {
                            return result;
                        }
                    }

                    //...move the stream reading back to the first line, and do the import... 
                    _sr = new StreamReader(mergeFilePath);
                    result = ImportTrackingData(importAsCompanyId);
                    if (result.State != PATaskResultState.Success)
                    {
                        return result;
                    }
                }
            }

            // FilesProcessed counts every merge file, since reaching this point means each file
            // passed both passes.
            result = new ImportFileResult { State = PATaskResultState.Success, FilesProcessed = mergeFilePaths.Count };
            return result;
        }

        #endregion

        #region Resource Create Methods
        /// <summary>
        /// A failed user import is logged and counted in Errors, but the returned state stays
        /// Success.
        /// </summary>
        private ImportFileResult CreateUsersFromFile(List<string> lineColumns)
        {
            var result = new ImportFileResult { State = PATaskResultState.Success };
            var user = CreateUserFromFile(lineColumns);
            if (user != null)
            {
                // A user with the same network name is updated by the service.
                var imported = _mergeService.ImportUser(user);
                if (!imported.Success)
                {
                    ImportFileInformation("User " + user.NetworkName + ": " + imported);
                    result.Errors++;
                }
            }

            return result;
        }

        /// <summary>
        /// A job from the file is imported as a new job; the duplicate option decides what
        /// happens when the same job is already stored.
        /// </summary>
        private Job CreateOrModifyJobFromFile(List<string> lineColumns)
        {
            Job currentJob = CreateJobFromFile(lineColumns);
            // On success the job returned is currentJob, the same object passed to ImportJob.
            var imported = _mergeService.ImportJob(currentJob, this.DuplicateOption);
            if (!imported.Success)
            {
                // Job not imported, e.g. a duplicate the option ignores.
                ImportFileInformation("Job " + lineColumns[0] + ": " + imported);
                return null;
            }

            return currentJob;
        }

        /// <summary>
        /// Column 0, the merge code, is not read. JobId is the job's id as written in the file.
        /// Int32.Parse throws on any non-numeric id.
        /// </summary>
        private JobCustomValue CreateJobCustomValueFromFile(List<string> lineColumns)
        {
            // Merge code, field, value, code, description, the file's job id.
            var jobCustomValue = new JobCustomValue
            {
                FieldId = Int32.Parse(lineColumns[1]),
                ValueId = Int32.Parse(lineColumns[2]),
                Code = lineColumns[3],
                Description = lineColumns[4],
                JobId = Int32.Parse(lineColumns[5])
            };
            return jobCustomValue;
        }

        #endregion Resource Create Methods

        #region Deep Create Methods

        #region User
        /// <summary>
        /// The user row the exporter writes: id, network name, user name, e-mail, domain, display
        /// name, account, unique key, active (1 or 0). The user goes to the import company.
        /// </summary>
        private User CreateUserFromFile(List<string> lineColumns)
        {
            // IsActive is true only for exactly "1"; any other text, "true" included, gives false.
            // CompanyId takes ImportAsCompany with no fallback to the file. DateModified is the
            // local time of the import.
            return new User
            {
                UserId = Int32.Parse(lineColumns[0]),
                NetworkName = lineColumns[1],
                UserName = lineColumns[2],
                PrimaryEmailAddress = lineColumns[3],
                Domain = lineColumns[4],
                DisplayName = lineColumns[5],
                AccountNo = lineColumns[6],
                UniqueKey = lineColumns[7],
                IsActive = lineColumns[8] == "1",
                CompanyId = this.ImportAsCompany,
                DateModified = DateTime.Now,
                UserModified = "JobMerge"
            };
        }
        #endregion User

        #region Job
        /// <summary>
        /// The job row the exporter writes, by position (JobMergeExporter.WriteJob); the job goes to
        /// the import company, or keeps the file's company when none is set.
        /// </summary>
        private Job CreateJobFromFile(List<string> lineColumns)
        {
            var c = lineColumns;
            // Columns 0 to 32 by position; a shorter row throws ArgumentOutOfRangeException.
            // Example: ImportAsCompany 5 gives CompanyId 5 whatever column 1 says, while
            // ImportAsCompany 0 gives column 1's value. Enum.Parse accepts names or numbers.
            // Int32.Parse and Decimal.Parse use the current culture, so the number text must match
            // it. RoundtripKind keeps a UTC or offset marker in the date text.
            var job = new Job
            {
                JobId = Int32.Parse(c[0]),
                CompanyId = this.ImportAsCompany > 0 ? this.ImportAsCompany : Int32.Parse(c[1]),
                TransactionFrom = (PATransactionFrom)Enum.Parse(typeof(PATransactionFrom), c[4]),
                JobType = (PAJobType)Enum.Parse(typeof(PAJobType), c[5]),
                ComputerName = c[6],
                ProcessName = c[7],
                Comments = c[8],
                DocumentName = c[9],
                PaperSize = c[10],
                PageWidth = Int32.Parse(c[11]),
                PageHeight = Int32.Parse(c[12]),
                PageUnits = (PAPaperSizeUnits)Enum.Parse(typeof(PAPaperSizeUnits), c[13]),
                OperatingSystem = c[14],
                PrintDriverName = c[15],
                PrintDriverVersion = c[16],
                TrackOption = (PATrackOption)Enum.Parse(typeof(PATrackOption), c[17]),
                IsColor = Boolean.Parse(c[18]),
                DatePrinted = DateTime.Parse(c[19], null, System.Globalization.DateTimeStyles.RoundtripKind),
                DateModified = DateTime.Parse(c[20], null, System.Globalization.DateTimeStyles.RoundtripKind),
                UserModified = c[21],
                Accounted = Int32.Parse(c[22]),
                AccountedBy = c[23].Length == 0 ? (int?)null : Int32.Parse(c[23]),
                ModeFlags = (PAJobModeFlags)Enum.Parse(typeof(PAJobModeFlags), c[24]),
                BWPages = Int32.Parse(c[25]),
                ColorPages = Int32.Parse(c[26]),
                CalculatedValues = new JobCalculations { LogicalPages = Int32.Parse(c[27]), PhysicalPages = Int32.Parse(c[28]), TotalCost = Decimal.Parse(c[29]),
                    BWUnitCost = Decimal.Parse(c[30]), ColorUnitCost = Decimal.Parse(c[31]), AddedCost = Decimal.Parse(c[32]) }
            };
            // UserId and DeviceId are the ids as written in the file.
            job.UserId = Int32.Parse(c[2]);
            job.DeviceId = Int32.Parse(c[3]);
            // The job's custom values are looked up in _jobCustomValues by the file's JobId; a job
            // with no entry gets an empty list.
            job.CustomFieldValues = _jobCustomValues.ContainsKey(job.JobId) ? _jobCustomValues[job.JobId] : new List<JobCustomValue>();
            return job;
        }
        #endregion Job

        #endregion Deep Create Methods
    }
}
