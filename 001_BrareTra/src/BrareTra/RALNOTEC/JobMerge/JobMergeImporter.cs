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
    public partial class JobMergeImporter : PATask, IFileImporter
    {
        #region Fields
        private PAJobMergeImportDuplicateOption _duplicateOption = PAJobMergeImportDuplicateOption.Cancel;
        private bool _includeCustomFields = true;

        private bool _overwriteFieldValues = true;

        private List<CustomFieldMergeCode> _overriddenFieldMergeCodes = new List<CustomFieldMergeCode>();
        private IImportSource _source = null;
        private Company _importAs = null;
        private int _importAsCompanyId = 0;
        private IJobMergeImportService _mergeService;

        private StreamReader _sr = null;
        private HashSet<string> _tableNamesInScript = null;
        #endregion Fields

        public JobMergeImporter()
        {
        }

        public JobMergeImporter(IJobMergeImportService mergeService)
        {

        }

        #region Properties
        public int ImportAsCompany { get; set; } = 0;
        public PAJobMergeImportDuplicateOption DuplicateOption { get { return _duplicateOption; } set { _duplicateOption = value; } }
        public bool IncludeCustomFields { get { return _includeCustomFields; } set { _includeCustomFields = value; } }
        public bool OverwriteFieldValues { get { return _overwriteFieldValues; } set { _overwriteFieldValues = value; } }
        public List<CustomFieldMergeCode> OverriddenFieldMergeCodes { get { return _overriddenFieldMergeCodes; } set { _overriddenFieldMergeCodes = value; } }
        public IImportSource Source { get { return _source; } set { _source = value; } }
        #endregion Properties

        #region Static
        public static List<PAImportSourceType> GetValidSourceTypes()
        {
            var sources = PAEnum.GetAll<PAImportSourceType>().Where(o => o != PAImportSourceType.None).ToList();

            return sources;
        }
        #endregion Static

        #region PATask Requirements
        public override PATaskClass TaskClass { get { return PATaskClass.ImportJobMerge; } }
        public override bool IsSchedulable { get { return true; } }

        public override ValidateResult Validate()
        {
            var result = new ValidateResult();
            return result;
        }
        #endregion PATask Requirements

        #region Abstract Implementations
        public IFileImportSource ImportFrom
        {
            get { return this.Source; }
        }
        public ImportFileResult PerformImport(IPATaskConcierge concierge, List<string> collectedFiles)
        {
            this.ImportFileInformation("---- start ----", true);

            try
            {
                ImportFileResult result;
                if (this.ImportFrom.SourceType == PAImportSourceType.PA64SimpleCsv)
                {
                    result = DoPa64SimpleCsv();
                }
                else
                {
                    result = CreateUpdateMergeServiceFromFiles(collectedFiles, this.OverriddenFieldMergeCodes, this.ImportAsCompany);
                }

                // Nothing is written to the database unless the file pass reports Success; any
                // other result leaves the merge service's pending changes unsaved.
                if (result == ImportFileResult.Success)
                {
                    var save = _mergeService.SaveChanges();
                    if (save.IsSuccess == false)
                    {
                        // If saving to the database fails, find out what the issue is (commonly due to trying to 
                        // save UTF8 in a non-UTF8 comparable space.
                        if (save.Message.Contains("The string contained a character or sequence that has no Latin") &&
                            save.Message.Contains("Cannot translate this Unicode"))
                        {
                            result = ImportFileResult.VarcharMismatch;
                        }
                        else
                        {
                            result = ImportFileResult.Failure;
                        }

                        // The save message is kept whether the failure was a varchar mismatch or
                        // not.
                        this.ImportFailureMessage = save.Message;
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // Errors are appended rather than replaced, so messages already set earlier in the
                // run survive; a newline separates them only when something was already there.
                if (!String.IsNullOrEmpty(this.ErrorMessage))
                {
                    this.ErrorMessage += Environment.NewLine;
                }

                this.ErrorMessage += ex.Message + Environment.NewLine + ex.StackTrace;

                return ImportFileResult.Failure;
            }
            finally
            {
                this.ImportFileInformation("---- end ----");
            }
        }
        /// <summary>
        /// Every file is read the same way: the first line holds the headers and each later line is
        /// one record. Processing stops at the first line that does not return Success.
        /// </summary>
        private ImportFileResult DoPa64SimpleCsv()
        {
            var result = ImportFileResult.Success;
            var mergeCodes = MergeCodeList.GetDefaultMergeCodeList();
            foreach (var mergeFile in this.ImportFrom.ImportFiles)
            {
                this.ImportFileInformation("DoPa64SimpleCsv: reading file: " + mergeFile.FilePath, true);
                // Each file opens a new reader in _sr and the reader for the previous file is not
                // disposed here. Cleanup disposes only the last one.
                _sr = new StreamReader(mergeFile.FilePath);
                var headerLine = _sr.ReadLine();
                var headerCodes = new List<PA64JobImporter.CsvFieldCodes>();
                // Header names must match CsvFieldCodes values, because each data line is read by
                // position against this list.
                var headers = headerLine.Split(MergeCodeList.MergeCodeDelimiter);
                foreach (var header in headers)
                {
                    var code = PAEnum.Get<PA64JobImporter.CsvFieldCodes>(header);
                    headerCodes.Add(code);
                }

                while (!_sr.EndOfStream)
                {
                    var pa64Line = _sr.ReadLine();
                    result = DoPa64SimpleCsv(pa64Line, mergeCodes, headerCodes, _duplicateOption);
                    if (result != ImportFileResult.Success)
                    {
                        break;
                    }
                }
            }

            // With no import files the result stays Success. Otherwise it is the result of the
            // last line processed.
            return result;
        }

        /// <summary>
        /// Cleanup releases the merge service and the current reader. After this the importer
        /// cannot save until a new service is created.
        /// </summary>
        public void Cleanup()
        {
            SafeDisposal.TryDisposeThis(ref _mergeService);
            SafeDisposal.TryDisposeThis(ref _sr);
            _tableNamesInScript = null;
        }
        #endregion Abstract Implementations

        #region Create File Sourced Merge Service And Save Data
        private ImportFileResult CreateUpdateMergeServiceFromFiles(List<string> collectFiles,
                                                                   List<CustomFieldMergeCode> overrideFieldMergeCodes,
                                                                   int importAsCompanyId)
        {
            ImportFileResult result;

            // Set up the service instance            
            this.ImportFileInformation("CreateUpdateMergeServiceFromFiles: Creating Merge service", true);
            _mergeService = new JobMergeImportService();
            // The service is set up first with the configured duplicate option and the override
            // codes. A null override list is replaced with an empty one.
            _mergeService.SetupSourceAndController(this.DuplicateOption, overrideFieldMergeCodes ?? new List<CustomFieldMergeCode>());

            // Get the import files 
            if (!GetMergeFiles(collectFiles, out List<string> mergeFilePaths))
            {
                // When no merge files are found, the run returns NoFilesFound before any data is
                // touched.
                result = ImportFileResult.NoFilesFound;
                return result;
            }

            // Start looping the files
            foreach (var mergeFilePath in mergeFilePaths)
            {
                this.ImportFileInformation("CreateUpdateMergeServiceFromFiles: Importing file: " + mergeFilePath, true);

                using (_sr = new StreamReader(mergeFilePath))
                {
                    // Read the first line. the line will signify what import version the file was generated as
                    // Decide if we are importing the static data first. It must be done first otherwise everything else will break, because IDs for the records
                    // don't start from 1.

                    // Read the comments and supporting scripts
                    var versionInformationComplete = false;
                    // Static data is imported by default. Only a skip-static-data declaration in
                    // the header block can turn it off.
                    var importData = true;

                    // Header lines are read until the import-version line has been handled. The
                    // loop also ends at the first line that is not a comment, so the company,
                    // merge code and skip lines are only seen if they come before the version
                    // line.
                    while (!versionInformationComplete)
                    {
                        // ReadLine returns null at end of file, so a file that holds only comment
                        // lines would fail on TrimStart.
                        var line = _sr.ReadLine();

                        //Return the moment we encounter anything out of the comment info.
                        if (!line.TrimStart().StartsWith(BaseJobMergeService._overallCommentDeclaration))
                        {
                            break;
                        }

                        if (line.TrimStart().StartsWith(BaseJobMergeService._importVersionDeclaration))
                        {
                            var versionInformation = line.TrimStart().Replace(BaseJobMergeService._importVersionDeclaration, String.Empty).Split(',');

                            // Re-create the job merge service/controller to suit the version.
                            var jobMergeController = JobMergeImportControllerFactory.CreateController(versionInformation[0]);
                            // The controller is replaced to match the file's version, and only the
                            // first comma-separated field is used as the version. For example, a
                            // version value of "3,1" passes "3" to the factory.
                            _mergeService.SetupSourceAndController(jobMergeController, _duplicateOption);
                            versionInformationComplete = true;
                        }

                        // Get/set the import company
                        if (line.TrimStart().StartsWith(BaseJobMergeService._importCompanyIdDeclaration))
                        {
                            var companyId = line.TrimStart().Replace(BaseJobMergeService._importCompanyIdDeclaration, String.Empty);
                            // Int32.Parse throws on a value that is not a number, and the outer
                            // catch turns that into Failure. This value goes into
                            // _importAsCompanyId, while the import below uses the
                            // importAsCompanyId argument.
                            _importAsCompanyId = Int32.Parse(companyId);
                        }

                        if (line.TrimStart().StartsWith(BaseJobMergeService._importMergeCodeDeclaration))
                        {
                            var mergeCode = line.TrimStart().Replace(BaseJobMergeService._importMergeCodeDeclaration, String.Empty);
                            MergeCodeList c = new MergeCodeList(mergeCode);
                            _mergeService.MergeCodeList = c.MergeCodes;
                        }

                        if (line.TrimStart().StartsWith(BaseJobMergeService._importSkipStaticDataDeclaration))
                        {
                            var writeStaticData = line.TrimStart().Replace(BaseJobMergeService._importSkipStaticDataDeclaration, String.Empty);
                            // If TryParse fails, importData becomes false and static data is
                            // skipped. The raw text is still passed to SetupStaticImport.
                            Boolean.TryParse(writeStaticData, out importData);
                            _mergeService.SetupStaticImport(writeStaticData);
                        }
                    }

                    // Skip the static data... 
                    if (importData == true)
                    {
                        // The file is reopened before each pass because every step reads it from
                        // the start. The replaced readers are not disposed here.
                        _sr = new StreamReader(mergeFilePath);
                        if (!DeleteStaticData())
                        {
                            result = ImportFileResult.Failure;
                            return result;
                        }

                        // Reference data is imported before tracking data because the tracking
                        // records depend on the reference rows that already exist.
                        result = ImportReferenceData(importAsCompanyId);
                        if (result != ImportFileResult.Success)
                        {
                            return result;
                        }

                        _sr = new StreamReader(mergeFilePath);
                        if (!DeleteTrackingData())
                        {
                            result = ImportFileResult.Failure;
                            return result;
                        }
                    }

                    //...move the stream reading back to the first line, and do the import... 
                    _sr = new StreamReader(mergeFilePath);
                    result = ImportTrackingData(importAsCompanyId);
                    if (result != ImportFileResult.Success)
                    {
                        return result;
                    }

                    //...and if we need to go back to the static_data.sql to remove the reference data we added ... 
                    if (importData == true)
                    {
                        _sr = new StreamReader(mergeFilePath);
                        if (!DeleteStaticData())
                        {
                            result = ImportFileResult.Failure;
                            return result;
                        }
                    }
                }
            }

            // A failure in any file returns straight away, so files after it are not processed.
            result = ImportFileResult.Success;
            return result;
        }

        private CustomFieldValue GetCustomFieldValueFromFile(List<string> lineColumns)
        {
            var s = _mergeService as IJobMergeImportService;

            var customValue = s.CreateCustomFieldValueObjectFromValues(lineColumns);
            return customValue;
        }
        #endregion

        #region Resource Create Methods
        private ImportFileResult CreateCustomFieldsFromFile(List<string> lineColumns)
        {
            var result = ImportFileResult.Success;
            var cf = _mergeService.CreateCustomFieldObjectFromValues(lineColumns);
            if (cf != null)
            {
                _mergeService.SaveCustomField(cf);
            }

            return result;
        }

        private ImportFileResult CreateCustomFieldValuesFromFile(List<string> lineColumns, int importAtCompanyId)
        {
            var result = ImportFileResult.Success;
            var cfv = GetCustomFieldValueFromFile(lineColumns);
            if (cfv != null)
            {
                _mergeService.SaveCustomFieldValue(cfv);
            }

            return result;
        }

        private ImportFileResult CreateUsersFromFile(List<string> lineColumns)
        {
            var result = ImportFileResult.Success;
            var user = CreateUserFromFile(lineColumns);
            if (user != null)
            {
                _mergeService.SaveUser(user);
            }
            else
            {
                user = _mergeService.GetUser(lineColumns);
                if (user != null)
                {
                    CreateOrModifyUserByDuplicateStrategy(user, lineColumns);
                }
            }

            return result;
        }

        private ImportFileResult CreateCopiersFromFile(List<string> lineColumns, int importAtCompanyId)
        {
            var result = ImportFileResult.Success;
            var copier = CreateCopierFromFile(lineColumns);
            if (copier != null)
            {
                _mergeService.SaveCopier(copier);
            }
            else
            {
                copier = _mergeService.GetCopier(lineColumns);
                if (copier != null)
                {
                    CreateOrModifyCopierByDuplicateStrategy(copier, lineColumns);
                }
            }

            return result;
        }

        private ImportFileResult CreatePrintersFromFile(List<string> lineColumns, int importAtCompanyId)
        {
            var result = ImportFileResult.Success;
            var printer = CreatePrinterFromFile(lineColumns);
            if (printer != null)
            {
                CreatePrinterAndReturnResult(printer);
            }
            else
            {
                printer = ModifyPrinterFromFile(lineColumns);
                if (printer != null)
                {
                    CreatePrinterAndReturnResult(printer);
                }
            }

            // ForceNoFolders is reset after every printer line, so a value set while processing
            // one printer does not carry over to the next.
            this.ForceNoFolders = false;

            return result;
        }

        private ImportFileResult CreatePrinterAndReturnResult(Printer printer)
        {
            var result = ImportFileResult.Success; ;
            // Printers that have a non-empty name get CONVERSION_IDENTIFIER added to the end when
            // v1.0.x name support is on. An empty name is left unchanged.
            if (PrinterName_v1_0_x_Support && printer.Name.Length > 0)
            {
                printer.Name += CONVERSION_IDENTIFIER;
            }

            if (_mergeService.SavePrinter(printer, this.ForceNoFolders) == false)
            {
                result = ImportFileResult.Failure;
            }

            return result;
        }

        /// <summary>
        /// A job from the file is first tried as a new job and then as a change to an existing one.
        /// If neither applies, null is returned and nothing is saved.
        /// </summary>
        private Job CreateOrModifyJobFromFile(List<string> lineColumns)
        {
            Job currentJob = CreateJobFromFile(lineColumns);
            if (currentJob == null)
            {
                currentJob = ModifyJobFromFile(lineColumns);
                if (currentJob == null)
                {
                    // Job not found is a valid case where the job occurred after the report was run
                    return null;
                }
                else
                {
                    _mergeService.SaveJob(currentJob);
                }
            }
            else
            {
                _mergeService.SaveJob(currentJob);
            }

            return currentJob;
        }

        private JobPageSet CreateJobPageSetsFromFile(List<string> lineColumns)
        {
            var jobPageSet = _mergeService.CreateJobPageSetObjectFromValues(lineColumns);
            if (jobPageSet != null)
            {
                _mergeService.SaveJobPageSet(jobPageSet);
            }

            return jobPageSet;
        }

        private JobCustomValue CreateJobCustomValueFromFile(List<string> lineColumns)
        {
            var jobCustomValue = _mergeService.CreateJobCustomValueObjectFromValues(lineColumns);
            // The value is saved even when the create call returns null.
            _mergeService.SaveJobCustomValue(jobCustomValue);
            return jobCustomValue;
        }

        #endregion Resource Create Methods

        #region Deep Create Methods

        #region User
        private User CreateUserFromFile(List<string> lineColumns)
        {
            return _mergeService.CreateUserFromFile(lineColumns);
        }
        #endregion User

        #region Copier
        private Copier CreateCopierFromFile(List<string> lineColumns)
        {
            return _mergeService.CreateCopierFromFile(lineColumns);
        }
        #endregion Copier

        #region Printer
        private Printer CreatePrinterFromFile(List<string> lineColumns)
        {
            return _mergeService.CreatePrinterFromFile(lineColumns);
        }
        #endregion Printer

        #endregion Deep Create Methods
    }
}
