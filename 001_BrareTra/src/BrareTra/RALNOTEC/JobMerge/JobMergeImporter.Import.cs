using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.JobMerge
{
    /// <summary>
    /// The importer's file pass: the merge files JobMergeExporter writes are collected from the
    /// source; their User and Printer rows are the reference data, their Job rows (with the JobCustomValue rows
    /// of each job) the tracking data, each handed to the merge import service.
    /// </summary>
    public partial class JobMergeImporter
    {
        private Dictionary<int, List<JobCustomValue>> _jobCustomValues = new Dictionary<int, List<JobCustomValue>>();

        /// <summary>
        /// The errors of the last run.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// A disabled import does not run; else the files are collected from the source and
        /// imported (FileImportTask), and the importer is cleaned up after.
        /// </summary>
        public async override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            if (!IsEnabled)
                return new ImportFileResult { State = PATaskResultState.Failed, Message = "The import is disabled." };
            try
            {
                return await base.ExecuteAsync(concierge).ConfigureAwait(false);
            }
            finally
            {
                Cleanup();
            }
        }

        private void ImportFileInformation(string message, bool start = false)
        {
            _concierge?.Logger.Event(message);
        }

        private bool GetMergeFiles(List<string> collectFiles, out List<string> mergeFilePaths)
        {
            // The merge data files; the .mfo summaries beside them are not imported.
            mergeFilePaths = (collectFiles ?? new List<string>()).Where(f => f.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)).ToList();
            return mergeFilePaths.Count > 0;
        }

        /// <summary>
        /// The rows of each table section of the current file (_sr), by table name.
        /// </summary>
        private IEnumerable<KeyValuePair<string, List<string>>> ReadTableRows()
        {
            _tableNamesInScript = new HashSet<string>();
            string table = null;
            string line;
            while ((line = _sr.ReadLine()) != null)
            {
                if (line.StartsWith(BaseJobMergeService._tableDeclaration))
                {
                    table = line.Substring(BaseJobMergeService._tableDeclaration.Length);
                    _tableNamesInScript.Add(table);
                }
                else if (table != null && !line.StartsWith(BaseJobMergeService._overallCommentDeclaration))
                {
                    yield return new KeyValuePair<string, List<string>>(table, line.Split('\t').ToList());
                }
            }
        }

        private ImportFileResult ImportReferenceData(int importAsCompanyId)
        {
            var result = new ImportFileResult { State = PATaskResultState.Success };
            foreach (var row in ReadTableRows())
            {
                if (row.Key == "User")
                {
                    result.Errors += CreateUsersFromFile(row.Value).Errors;
                }
                else if (row.Key == "Printer")
                {
                    result.Errors += CreatePrintersFromFile(row.Value, importAsCompanyId).Errors;
                }
            }

            return result;
        }

        /// <summary>
        /// The printer row the exporter writes (JobMergeExporter.WritePrinter); the printer goes to
        /// the import company, or keeps the file's company when none is set.
        /// </summary>
        private ImportFileResult CreatePrintersFromFile(List<string> c, int importAtCompanyId)
        {
            var result = new ImportFileResult { State = PATaskResultState.Success };
            var printer = new Printer
            {
                DeviceId = Int32.Parse(c[0]),
                CompanyId = importAtCompanyId > 0 ? importAtCompanyId : Int32.Parse(c[1]),
                Name = c[2],
                Port = c[3],
                Host = c[4],
                MACAddress = c[5].Length == 0 ? null : c[5],
                Location = c[6],
                DeviceName = c[7],
                ManufacturerModel = c[8],
                AssetNumber = c[9],
                AccountNo = c[10],
                ColorDevice = Boolean.Parse(c[11]),
                DuplexDevice = Boolean.Parse(c[12]),
                PrinterType = (PAPrintDeviceType)Enum.Parse(typeof(PAPrintDeviceType), c[13]),
                UserModified = "JobMerge"
            };
            var imported = _mergeService.ImportPrinter(printer);
            if (!imported.Success)
            {
                ImportFileInformation("Printer " + printer.Name + ": " + imported);
                result.Errors++;
            }

            return result;
        }

        private ImportFileResult ImportTrackingData(int importAsCompanyId)
        {
            var result = new ImportFileResult { State = PATaskResultState.Success };
            var jobRows = new List<List<string>>();
            _jobCustomValues = new Dictionary<int, List<JobCustomValue>>();
            // The fields' merge codes here, with this import's overrides over them.
            var mergeCodes = IncludeCustomFields ? _mergeService.GetImportFieldMergeCodes(this) : null;
            foreach (var row in ReadTableRows())
            {
                if (row.Key == "Job")
                {
                    jobRows.Add(row.Value);
                }
                else if (row.Key == "JobCustomValue" && IncludeCustomFields)
                {
                    var value = CreateJobCustomValueFromFile(row.Value);
                    // The value goes to the field of the row's merge code, else to the file's field id.
                    value.FieldId = mergeCodes.FirstOrDefault(m => row.Value[0].Length > 0 && m.MergeCode == row.Value[0])?.FieldId ?? value.FieldId;
                    if (!_jobCustomValues.ContainsKey(value.JobId)) _jobCustomValues[value.JobId] = new List<JobCustomValue>();
                    _jobCustomValues[value.JobId].Add(value);
                }
            }

            // Jobs are imported once their custom values are read.
            foreach (var row in jobRows)
            {
                if (CreateOrModifyJobFromFile(row) == null)
                {
                    result.Errors++;
                }
            }

            ImportFileInformation(string.Format("Jobs imported: {0}, not imported: {1}", jobRows.Count - result.Errors, result.Errors));
            return result;
        }
    }
}
